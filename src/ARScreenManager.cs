/*
 * Keeps at most one of its child screens active. Awake collects all of them, inactive ones
 * included, and ShowScreen activates the given screen and deactivates the rest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ARScreenManager : MonoBehaviour
{
    private List<GameScreen.Screen> _all;
    private GameScreen.Screen _current;

    private void Awake()
    {
        _all = GetComponentsInChildren<GameScreen.Screen>(true).ToList();
    }

    public void ShowScreen(GameScreen.Screen next)
    {
        // Asking for the screen already shown returns early without touching any screen.
        if (next == _current)
        {
            return;
        }

        foreach (var screen in _all)
        {
            screen.SetActive(screen == next);
        }

        _current = next;
    }
}
