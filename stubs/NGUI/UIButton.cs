// Stand-in for NGUI's UIButton: a click (NGUI's OnClick message) runs the onClick delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// NGUI sends this message to the clicked object.
    /// </summary>
    protected virtual void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
