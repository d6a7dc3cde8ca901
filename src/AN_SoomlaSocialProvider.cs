/*
 * Social provider codes 1 to 4, so the default value 0 has no name.
 */
using UnionAssets.FLE;



public enum AN_SoomlaSocialProvider {
	
	FACEBOOK  = 1,
	TWITTER   = 2,
	GOOGLE    = 3,
	INSTAGRAM = 4
	
}
