/*
 * Image format choice, where JPG is 0 and PNG is 1.
 */
using UnionAssets.FLE;



public enum AndroidCameraImageFormat  {
	JPG,
	PNG
}
