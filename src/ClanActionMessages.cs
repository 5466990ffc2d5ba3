/// <summary>
/// Outcome codes for clan actions: 0 is success, 1 a general failure, the rest specific join or
/// membership results.
/// </summary>
public enum ClanActionMessages
{
	Success = 0,
	Failed = 1,
	AlreadyInClan = 2,
	AlreadyOwnClan = 3,
	MembershipApproved = 4,
	MembershipDenied = 5,
	MembershipRequested = 6,
	MembershipRevoged = 7,
}
