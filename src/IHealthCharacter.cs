/// <summary>
/// An interface with no members.
/// </summary>
public interface IHealthCharacter
{
}
