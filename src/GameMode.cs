/// <summary>
/// Default = 0 matches the enum default, so an unset mode reads as Default.
/// </summary>
public enum GameMode
{
	Default = 0,
	WorldOps = 1,
	PVP = 2,
}
