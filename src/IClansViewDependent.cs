/// <summary>
/// Lets a ClansView be handed in through a write-only property.
/// </summary>
public interface IClansViewDependent
{
	ClansView ClansView { set; }
}
