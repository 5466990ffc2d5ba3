/*
 * Wires the player profile's tab buttons and two join-squad buttons to menu screens once a
 * Menu.Control is handed over. Each tab click asks the control to show its screen. Each screen's
 * OnWillShow marks the matching tab selected, so the highlighted tab follows the screen however it
 * was opened. MenuControlInit adds handlers without removing any, so each call adds another set.
 */
using Player.Info.UI;
using UnityEngine;

public class PlayerProfileResolver : MonoBehaviour
{
	[SerializeField] private PlayerProfile _playerProfie;
	[SerializeField] private ProfilePlayerInfo _playerInfo;
	[SerializeField] private ClanProfilePlayerInfoView _clanPlayerInfo;

	[SerializeField]
	private UIButton _clanPvpRankJoinSquadButton;
	[SerializeField]
	private UIButton _clanTournamentRankJoinSquadButton;
	
	
	[SerializeField][Header("Tab Buttons")] private UITab _tabPlayerInfo;
	[SerializeField]private UITab _tabCreateSquad;
	[SerializeField]private UITab _tabFindSquad;
	[SerializeField]private UITab _tabSquadDetails;
	[SerializeField]private UITab _tabClanChat;
	
	[SerializeField][Header("Screens")] private Menu.Screen _screenPlayerInfo;
	[SerializeField]private Menu.Screen _screenCreateSquad;
	[SerializeField]private Menu.Screen _screenFindSquad;
	[SerializeField]private Menu.Screen _screenSquadDetails;
	[SerializeField]private Menu.Screen _screenClanChat;

	private Menu.ClanDetailsWindow _detailsWindow;
	
	public void MenuControlInit(GameObject menuControlRoot)
	{
		Debug.Log("[PlayerProfileResolver]MenuControlInit:");
		var menuControl=menuControlRoot.GetComponent<Menu.Control>();
		_playerInfo.InitControl(menuControl);
		_clanPlayerInfo.InitControl(menuControl);
		
		//Tab Buttons
		_playerProfie.Init(menuControl,_tabCreateSquad,_tabSquadDetails,_tabClanChat,_tabFindSquad);

		// Both join-squad buttons open the find-squad screen, whose OnWillShow handler then
		// selects the find-squad tab.
		_clanPvpRankJoinSquadButton.onClick.Add(new EventDelegate(()=>{menuControl.ShowScreen(_screenFindSquad);}));
		_clanTournamentRankJoinSquadButton.onClick.Add(new EventDelegate(()=>{menuControl.ShowScreen(_screenFindSquad);}));
		
		_tabPlayerInfo.onClick.Add(new EventDelegate(() =>
		{
			menuControl.ShowScreen(_screenPlayerInfo);
		}));
		_screenPlayerInfo.OnWillShow.AddListener(() =>
		{
			_playerProfie.TabSelector.SetCurrentSelectedTab(_tabPlayerInfo);
		});

		_tabCreateSquad.onClick.Add(new EventDelegate(() =>
		{
			menuControl.ShowScreen(_screenCreateSquad);
		}));
		_screenCreateSquad.OnWillShow.AddListener(() =>
		{
			_playerProfie.TabSelector.SetCurrentSelectedTab(_tabCreateSquad);
		});
		
		_tabFindSquad.onClick.Add(new EventDelegate(()=>
		{
			menuControl.ShowScreen(_screenFindSquad);
		}));
		_screenFindSquad.OnWillShow.AddListener(() =>
		{
			_playerProfie.TabSelector.SetCurrentSelectedTab(_tabFindSquad);
		});
		
		// The clan chat screen gets no OnWillShow handler here, so showing it does not select its
		// tab through this code.
		_tabClanChat.onClick.Add(new EventDelegate(() =>
		{
			menuControl.ShowScreen(_screenClanChat);
		}));
		
		
		// This is null when the details screen has no ClanDetailsWindow, and both handlers below
		// check for that.
		_detailsWindow = _screenSquadDetails.Windows.Find(w => w is Menu.ClanDetailsWindow) as Menu.ClanDetailsWindow;
		_tabSquadDetails.onClick.Add(new EventDelegate(() =>
		{	
			
			// A click while the details screen is already current refreshes the window with the
			// player's clan and selects the tab, instead of asking the control to show the same
			// screen.
			if (menuControl.CurrentScreen == _screenSquadDetails && _detailsWindow!=null)
			{
				_detailsWindow.RefreshWithPlayerClan();
				_playerProfie.TabSelector.SetCurrentSelectedTab(_tabSquadDetails);	
			}
			else
			{
				menuControl.ShowScreen(_screenSquadDetails);
			}
		}));
		
		_screenSquadDetails.OnWillShow.AddListener(() =>
		{	
			// The tab is selected only when the window shows the player's own clan; another clan's
			// details do not select it here.
			if(_detailsWindow!=null && _detailsWindow.IsPlayerClan)
				_playerProfie.TabSelector.SetCurrentSelectedTab(_tabSquadDetails);
		});

	}
	
	
}
