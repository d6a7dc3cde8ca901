/*
 * Permission state codes, set explicitly: granted is 0 and denied is -1.
 */
using UnionAssets.FLE;



public enum AN_PermissionState  {
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}
