/// <summary>
/// Icon background kinds; numbers 4 and 5 are skipped, and AllModModelBgs uses those two.
/// </summary>
public enum AllModIconBgs
{
	OwnedUpg = 0,
	OwnedTemp = 1,
	EquipUpg = 2,
	EquipTemp = 3,
	Empty = 6,
}
