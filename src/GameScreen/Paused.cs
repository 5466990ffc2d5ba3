/*
 * A pause screen: SetInfo fills the title and description, and the resume, menu and retry buttons
 * each raise their own event.
 */
using System;
using UnityEngine;

namespace GameScreen
{
    public class Paused : MonoBehaviour
    {
        [SerializeField] private UILabel _titleLabel;
        [SerializeField] private UILabel _descriptionLabel;
        [SerializeField] private UIButton _resumeButton;
        [SerializeField] private UIButton _menuButton;
        [SerializeField] private UIButton _retryButton;

        public event Action Resume;
        public event Action Menu;
        public event Action Retry;

        private void Awake()
        {
            // Each button is wired once in Awake, so all three must be assigned before it runs;
            // with no listener, the ?. call skips the event.
            _resumeButton.onClick.Add(new EventDelegate(() => Resume?.Invoke()));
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
