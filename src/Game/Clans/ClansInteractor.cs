/*
 * An empty class with no members.
 */
namespace Game.Clans
{
    public class ClansInteractor
    {
    }
}
