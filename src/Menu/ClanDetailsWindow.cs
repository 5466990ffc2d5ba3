namespace Menu
{
    public class ClanDetailsWindow : Window
    {
        /// <summary>
        /// True while the window shows the player's own clan, as it does from the start.
        /// </summary>
        public bool IsPlayerClan { get; private set; } = true;

        public void RefreshWithPlayerClan()
        {
            IsPlayerClan = true;
        }
    }
}
