// Stand-in for the Unity engine (UnityEngine.GUILayout), immediate-mode GUI: nothing is drawn;
// the player's input comes from Engine.Type and Engine.Click.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Space(float pixels)
        {
        }

        public static void Label(string text)
        {
        }

        public static string TextField(string text)
        {
            if (Engine.TypedText == null)
            {
                return text;
            }
            text = Engine.TypedText;
            Engine.TypedText = null;
            return text;
        }

        public static bool Button(string text)
        {
            if (Engine.ClickedButton != text)
            {
                return false;
            }
            Engine.ClickedButton = null;
            return true;
        }
    }
}
