/// <summary>
/// Four-way split choice: LegacyOff is 0, then variants A to D as 1 to 4.
/// </summary>
public enum ABTestQuad
{
	LegacyOff = 0,
	A = 1,
	B = 2,
	C = 3,
	D = 4,
}
