/// <summary>
/// Actions a clan can take on a membership: approve, deny, delete, promote, demote.
/// </summary>
public enum ClanMemberShipActions
{
	Approve = 0,
	Deny = 1,
	Delete = 2,
	Promote = 3,
	Demote = 4,
}
