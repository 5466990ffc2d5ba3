/// <summary>
/// Lighting conditions with power-of-two values 1, 2, 4 and 8; none of them is zero.
/// </summary>
public enum DayTime
{
	Daylight = 1,
	Nightlight = 2,
	Overcast = 4,
	Sunset = 8,
}
