// Stand-in for the Facebook SDK example's MenuBase: an IMGUI menu that draws GetGui and keeps the last result.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        protected string LastResponse { get; set; }

        protected abstract void GetGui();

        protected void OnGUI()
        {
            GetGui();
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
                LastResponse = "Null Response";
            else if (result.Cancelled)
                LastResponse = "Cancelled Response:\n" + result.RawResult;
            else
                LastResponse = "Success Response:\n" + result.RawResult;

            Debug.Log(LastResponse);
        }
    }
}
