namespace Player.Info.UI
{
	public class TabSelector
	{
		public UITab CurrentTab { get; private set; }

		/// <summary>
		/// Unselects the previous tab and selects the new one.
		/// </summary>
		public void SetCurrentSelectedTab(UITab tab)
		{
			if (CurrentTab != null)
				CurrentTab.IsSelected = false;

			CurrentTab = tab;
			CurrentTab.IsSelected = true;
		}
	}
}
