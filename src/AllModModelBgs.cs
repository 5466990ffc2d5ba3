/// <summary>
/// 3D model background kinds numbered 4 and 5, the values AllModIconBgs skips.
/// </summary>
public enum AllModModelBgs
{
	Upg3D = 4,
	Temp3D = 5,
}
