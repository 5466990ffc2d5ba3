/// <summary>
/// Clan roles numbered upward from None at 0 through Member and Official to Owner at 3.
/// </summary>
public enum ClanRoles
{
	None = 0,
	Member = 1,
	Official = 2,
	Owner = 3,
}
