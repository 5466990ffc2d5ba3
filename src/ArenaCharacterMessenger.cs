/// <summary>
/// An empty class with no members.
/// </summary>
public class ArenaCharacterMessenger
{
}
