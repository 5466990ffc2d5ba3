/// <summary>
/// Six-way split choice: LegacyOff is 0, then variants A to F as 1 to 6.
/// </summary>
public enum ABTestHex
{
	LegacyOff = 0,
	A = 1,
	B = 2,
	C = 3,
	D = 4,
	E = 5,
	F = 6,
}
