/*
 * Plus button size choices, numbered 0 to 3 in declared order.
 */
using UnionAssets.FLE;



public enum AN_PlusBtnSize {	
	SIZE_SMALL, 
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}
