/// <summary>
/// Lets a BattleTokensInteractor be handed in through a write-only property.
/// </summary>
public interface IBattleTokenInteractorDependent
{
	BattleTokensInteractor BattleTokensInteractor { set; }
}
