/*
 * A confirm/cancel dialog: SetInfo fills its four labels from one string, Show activates it,
 * cancel only hides it, and confirm hides it before raising Confirm.
 */
using System;
using UnityEngine;

namespace Menu
{
    public class ButtonDialogPopup : MonoBehaviour
    {
        [SerializeField] private UILabel _titleLabel;
        [SerializeField] private UILabel _confirmLabel;
        [SerializeField] private UILabel _cancelLabel;
        [SerializeField] private UILabel _messageLabel;
        [SerializeField] private UIButton _confirmButton;
        [SerializeField] private UIButton _cancelButton;

        public event Action Confirm;

        private void Awake()
        {
            _confirmButton.onClick.Add(new EventDelegate(OnConfirm));
            _cancelButton.onClick.Add(new EventDelegate(() => gameObject.SetActive(false)));
        }

        /// <summary>
        /// Takes "title|confirm|cancel|message".
        /// </summary>
        public void SetInfo(string info)
        {
            // Needs at least four parts, so "Quit|Yes|No|Sure?" gives title Quit, confirm Yes,
            // cancel No and message Sure?; with fewer parts the indexing throws, and extra parts
            // are ignored.
            var parts = info.Split('|');
            _titleLabel.text = parts[0];
            _confirmLabel.text = parts[1];
            _cancelLabel.text = parts[2];
            _messageLabel.text = parts[3];
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        private void OnConfirm()
        {
            // Hidden first, so a Confirm handler that calls Show again leaves the popup shown.
            gameObject.SetActive(false);
            Confirm?.Invoke();
        }
    }
}
