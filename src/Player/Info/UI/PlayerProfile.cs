/*
 * Keeps the menu control and the four squad and clan tabs passed to Init, and creates a new
 * TabSelector on each Init call.
 */
using UnityEngine;

namespace Player.Info.UI
{
	public class PlayerProfile : MonoBehaviour
	{
		private Menu.Control _menuControl;
		private UITab _tabCreateSquad;
		private UITab _tabSquadDetails;
		private UITab _tabClanChat;
		private UITab _tabFindSquad;

		public TabSelector TabSelector { get; private set; }

		public void Init(Menu.Control menuControl, UITab createSquad, UITab squadDetails, UITab clanChat, UITab findSquad)
		{
			_menuControl = menuControl;
			_tabCreateSquad = createSquad;
			_tabSquadDetails = squadDetails;
			_tabClanChat = clanChat;
			_tabFindSquad = findSquad;
			// TabSelector is null until Init runs.
			TabSelector = new TabSelector();
		}
	}
}
