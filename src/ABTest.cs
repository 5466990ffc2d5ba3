/// <summary>
/// Lists the experiments players can be split on, one value each, numbered consecutively from 0 to
/// 21 with no gaps, so each experiment maps to a distinct integer.
/// </summary>
public enum ABTest
{
	Interstitials = 0,
	ShowMemorialDayOfferOnWorldOps = 1,
	SplashPromo = 2,
	Pvp = 3,
	UseNewOneTimeOffer = 4,
	ShowCustomerSupport = 5,
	Subscription = 6,
	RegionResorting = 7,
	NonPayerPacks = 8,
	MultiplayerSubscription = 9,
	EquippableGearGacha = 10,
	HapticFeedback = 11,
	ForceTouch = 12,
	CrossReward = 13,
	WeaponUpgradeDelay = 14,
	IapSoftCurrencyMultiplier = 15,
	OverpoweredHardWeapons = 16,
	BombermanDoesntExplode = 17,
	DifferentStoreLayouts = 18,
	DisplayPackageValues = 19,
	StoreResorting = 20,
	DynamicInvertY = 21,
}
