/*
 * A mission briefing screen: SetInfo fills its three labels, and pressing its start button raises
 * StartMission.
 */
using System;
using UnityEngine;

namespace GameScreen
{
    public class Briefing : MonoBehaviour
    {
        [SerializeField] private UILabel _targetLabel;
        [SerializeField] private UILabel _titleLabel;
        [SerializeField] private UILabel _descriptionLabel;
        [SerializeField] private UIButton _startButton;

        public event Action StartMission;

        private void Awake()
        {
            // _startButton must be assigned before Awake runs; with no StartMission listener, a
            // press does nothing.
            _startButton.onClick.Add(new EventDelegate(() => StartMission?.Invoke()));
        }

        public void SetInfo(string target, string title, string description)
        {
            _targetLabel.text = target;
            _titleLabel.text = title;
            _descriptionLabel.text = description;
        }
    }
}
