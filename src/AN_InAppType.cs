/*
 * Classifies in-app products by kind, with explicit codes 0, 1 and 2.
 */
using UnionAssets.FLE;


public enum AN_InAppType {
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}
