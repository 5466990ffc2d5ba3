namespace Menu
{
    public class ClanDetailsWindow : Window
    {
        /// <summary>
        /// True while the window shows the player's own clan.
        /// </summary>
        public bool IsPlayerClan { get; private set; }

        public void RefreshWithPlayerClan()
        {
            IsPlayerClan = true;
        }
    }
}
