using UnityEngine;

public class ARGoBackFromGear : MonoBehaviour
{
    /// <summary>
    /// Button handler: drops the character kept for the gear view and goes back to the menus.
    /// </summary>
    public void PressedBack()
    {
        var character = GameObject.Find("CustomCharacter");
        if (character != null)
            Destroy(character);

        App.GotoMenus();
    }
}
