using UnityEngine;

namespace Menu
{
    public class Control : MonoBehaviour
    {
        public Screen CurrentScreen { get; private set; }

        /// <summary>
        /// Hands this control to the components under it that take it (PlayerProfileResolver).
        /// </summary>
        private void Start()
        {
            BroadcastMessage("MenuControlInit", gameObject, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// The next screen hears OnWillShow before the current one is hidden and it is shown.
        /// </summary>
        public void ShowScreen(Screen next)
        {
            next.OnWillShow.Invoke();

            if (CurrentScreen != null)
                CurrentScreen.gameObject.SetActive(false);

            next.gameObject.SetActive(true);
            CurrentScreen = next;
        }
    }
}
