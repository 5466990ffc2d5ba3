/// <summary>
/// Three-way split choice: LegacyOff is 0, then variants A to C as 1 to 3.
/// </summary>
public enum ABTestTriple
{
	LegacyOff = 0,
	A = 1,
	B = 2,
	C = 3,
}
