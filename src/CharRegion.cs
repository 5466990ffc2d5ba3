/// <summary>
/// Groups of writing systems: Western, Asian and Arabic, numbered 0 to 2.
/// </summary>
public enum CharRegion
{
	Western = 0,
	Asian = 1,
	Arabic = 2,
}
