/// <summary>
/// Two-way split choice: LegacyOff is 0, then variants A and B as 1 and 2.
/// </summary>
public enum ABTestToggle
{
	LegacyOff = 0,
	A = 1,
	B = 2,
}
