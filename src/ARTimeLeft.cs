/*
 * Counts down whole seconds from _time, shows the remainder on a label and raises TimeOver when it
 * reaches zero. It sets the time scale to zero while disabled, pausing the game, and back to one
 * when enabled or destroyed.
 */
using System;
using UnityEngine;

public class ARTimeLeft : MonoBehaviour
{
    [SerializeField] private int _time = 30;
    [SerializeField] private UILabel _label;

    public event Action TimeOver;

    private int _currentTime;
    private float _startedTime;

	private void Start ()
	{
	    _currentTime = _time;
        _label.text = SniperUtils.FormatTimeSpanShorter(TimeSpan.FromSeconds(_currentTime));
	    _startedTime = Time.time;
	}

    private void OnEnable()
    {
        Time.timeScale = 1;
    }

    private void Update ()
    {
        var time = Time.time - _startedTime;
        // Elapsed seconds are truncated: with _time 30 and 2.7 s elapsed, 30 - 2 gives 28.
        var newTime = _time - (int) time;

        if (_currentTime == newTime)
        {
            return;
        }

        _currentTime = newTime;
        _label.text = SniperUtils.FormatTimeSpanShorter(TimeSpan.FromSeconds(_currentTime));

        // Reached only on a change, and the count then goes negative, so TimeOver fires once.
        if (_currentTime == 0)
        {
            TriggerTimeOver();
        }
    }

    private void OnDisable()
    {
        Time.timeScale = 0;
    }

    private void OnDestroy()
    {
        Time.timeScale = 1;
    }

    private void TriggerTimeOver()
    {
        TimeOver?.Invoke();
    }
}
