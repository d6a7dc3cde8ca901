/*
 * Annotation styles for the plus button, numbered 0 to 2 in order.
 */
using UnionAssets.FLE;



public enum AN_PlusBtnAnnotation  {
	ANNOTATION_NONE, 
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
