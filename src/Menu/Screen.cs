/*
 * Control.ShowScreen invokes OnWillShow before showing a screen, and Windows lists that screen's
 * windows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Menu
{
    public class Screen : MonoBehaviour
    {
        public UnityEvent OnWillShow = new UnityEvent();
        public List<Window> Windows = new List<Window>();
    }
}
