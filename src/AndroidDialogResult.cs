/*
 * Dialog outcomes numbered 0 to 5 in declared order, starting with YES.
 */
using UnionAssets.FLE;



public enum AndroidDialogResult  {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
