/*
 * Selects a push notification service by explicit code 0, 1 or 2.
 */
using UnionAssets.FLE;



public enum AN_PushNotificationService {
	
	Google   = 0,
	OneSignal = 1,
	Parse = 2
	
}
