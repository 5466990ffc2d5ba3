// Stand-in for NGUI's UILabel (the UI kit's text widget): it keeps the text it shows; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    [SerializeField] private string _text;

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }
}
