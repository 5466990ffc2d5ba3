/// <summary>
/// Currency kinds: soft at 0, hard at 1 and PVP currency at 2.
/// </summary>
public enum CurrencyType
{
	SoftCurrency = 0,
	HardCurrency = 1,
	PVPCurrency = 2,
}
