/*
 * Relays UI button presses to static events, so scene objects can listen without a reference to
 * this component; with no listener, nothing is called.
 */
using UnityEngine;

public class ARGameUI : MonoBehaviour
{
    public static event System.Action OnShoot;
    public static event System.Action OnAimClick;
    public static event System.Action OnTakePicture;

    private bool _aim;

    public void AimButton()
    {
        OnAimClick?.Invoke();
    }

    public void ShootButton()
    {
        OnShoot?.Invoke();
    }

    public void TakePicture()
    {
        OnTakePicture?.Invoke();
    }
}
