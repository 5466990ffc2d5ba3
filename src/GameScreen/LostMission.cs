/*
 * A lost-mission screen: SetInfo fills the title and description, and the menu and retry buttons
 * raise Menu and Retry.
 */
using System;
using UnityEngine;

namespace GameScreen
{
    public class LostMission : MonoBehaviour
    {
        [SerializeField] private UILabel _titleLabel;
        [SerializeField] private UILabel _descriptionLabel;
        [SerializeField] private UIButton _menuButton;
        [SerializeField] private UIButton _retryButton;

        public event Action Menu;
        public event Action Retry;

        private void Awake()
        {
            // Both buttons must be assigned before Awake runs; a press does nothing when its event
            // has no listener.
            _menuButton.onClick.Add(new EventDelegate(() => Menu?.Invoke()));
            _retryButton.onClick.Add(new EventDelegate(() => Retry?.Invoke()));
        }

        public void SetInfo(string title, string description)
        {
            _titleLabel.text = title;
            _descriptionLabel.text = description;
        }
    }
}
