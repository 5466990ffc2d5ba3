using UnityEngine;

namespace Player.Info.UI
{
	public class ClanProfilePlayerInfoView : MonoBehaviour
	{
		private Menu.Control _menuControl;

		/// <summary>
		/// Keeps the control this view navigates with.
		/// </summary>
		public void InitControl(Menu.Control menuControl)
		{
			_menuControl = menuControl;
		}
	}
}
