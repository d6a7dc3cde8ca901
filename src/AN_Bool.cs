/*
 * Yes/no choice as an enum, where Yes is 0 and No is 1.
 */
using UnionAssets.FLE;



public enum AN_Bool {
	Yes,
	No
}
