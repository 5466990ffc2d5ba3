public class BattleTokensInteractor
{
}
