/// <summary>
/// Top-level application states, with None at 0 before Main, Menus and Level.
/// </summary>
public enum AppState
{
	None = 0,
	Main = 1,
	Menus = 2,
	Level = 3,
}
