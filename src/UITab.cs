/// <summary>
/// A tab button; the tab selector sets which one is selected.
/// </summary>
public class UITab : UIButton
{
    public bool IsSelected { get; set; }
}
