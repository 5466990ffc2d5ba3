using UnityEngine;

public class ARGoBackFromGear : MonoBehaviour
{
    /// <summary>
    /// Button handler with an empty body, so pressing it has no effect.
    /// </summary>
    public void PressedBack()
    {
    }
}
