/*
 * Lets a ClansInteractor be handed in through a write-only property.
 */
using Game.Clans;
public interface IClansInteractorDependent
{
	ClansInteractor ClansInteractor { set; }
}
