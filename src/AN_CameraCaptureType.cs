/*
 * Camera capture size choice: Thumbnail is 0 and FullSizePhoto is 1.
 */
using UnionAssets.FLE;



public enum AN_CameraCaptureType  {
	Thumbnail,
	FullSizePhoto
}
