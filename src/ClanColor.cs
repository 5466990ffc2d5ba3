/// <summary>
/// The two clan sides, Red at 0 and Blue at 1.
/// </summary>
public enum ClanColor
{
	Red = 0,
	Blue = 1,
}
