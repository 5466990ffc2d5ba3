/*
 * Tests the sniper focus: holding it slows time and scales the mask, holding too long overloads
 * with a shake, and it needs aim, a focusable weapon and no powerups. Boot builds a level with a
 * focusable weapon, an aiming camera and the focus component, then runs one 0.02 s frame; Played
 * counts the log lines of the focus object playing a clip.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

public class CharacterFocusTests
{
    private static CameraMovement _camera;
    private static GameObject _mask;
    private static LevelController _level;

    private static CharacterFocus Sniper()
    {
        var focus = Host.Make<CharacterFocus>("Sniper");
        focus.gameObject.AddComponent<AudioSource>();
        _mask = new GameObject("Mask");
        // Four 0.02 s frames add up to 0.08, below the 0.09 start threshold, so the mask is still
        // hidden after them and shown after fifteen.
        var settings = new (string, object)[]
        {
            ("_timeScaleMultiplier", 0.2f), ("_sensivityMultiplier", 0.5f), ("_stabilityMultiplier", 3f),
            ("_focusStartThreshold", 0.09f), ("_transitionSpeed", 10f), ("_focusDuration", 0.5f),
            ("_focusOverloadIntensity", 4f), ("_focusOverloadRecoverSpeed", 2f), ("_cameraMovement", _camera),
            ("_focusMask", _mask.transform), ("_maskStartSize", 2f), ("_maskEndSize", 1f),
            ("_effectCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f))),
            ("_focusSound", new Framework.AudioClipInfo { Clip = new AudioClip { name = "Focus" } }),
            ("_focusOverloadSound", new Framework.AudioClipInfo { Clip = new AudioClip { name = "Overload" } }),
        };
        foreach (var (field, value) in settings)
        {
            Engine.Set(focus, field, value);
        }
        focus.gameObject.SetActive(true);
        return focus;
    }

    private static CharacterFocus Boot()
    {
        Host.Boot();
        _level = Host.Make<LevelController>();
        Engine.Set(_level, "_playerWeapon", new WeaponData { Focusable = true });
        _level.gameObject.SetActive(true);
        _camera = Host.Make<CameraMovement>();
        _camera.IsAiming = true;
        _camera.gameObject.SetActive(true);
        var focus = Sniper();
        Host.Frames(1, 0.02f);
        Assert.False(_mask.activeSelf);
        return focus;
    }

    private static int Played(string clip)
    {
        return Engine.Log.Count(line => line == "[Audio] Sniper plays once " + clip + " at 1");
    }

    [Fact]
    public void FocusSlowsTimeThenOverloadShakesAndRecovers()
    {
        var focus = Boot();
        focus.FocusStart();
        Host.Frames(4, 0.02f);
        Assert.False(_mask.activeSelf);
        Host.Frames(11, 0.02f);
        Assert.True(_mask.activeSelf);
        Assert.Equal(1, Played("Focus"));
        // Mid-transition, each value lies between 1 and its target: time 0.2, sensitivity 0.5,
        // stability 3, and the mask between 2 and 1.
        Assert.InRange(Time.timeScale, 0.21f, 0.99f);
        Assert.InRange(_camera.SensivityMultiplier, 0.51f, 0.99f);
        Assert.InRange(_camera.StabilityMultiplier, 1.01f, 2.99f);
        Assert.InRange(_mask.transform.localScale.x, 1.01f, 1.99f);

        // Twenty more frames pass the 0.5 s focus duration, so the overload plays once and time
        // returns to 1.
        Host.Frames(20, 0.02f);
        Assert.Equal(1, Played("Overload"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(_mask.activeSelf);

        // Overload can be neither cancelled nor refocused; once recovered, focus works again.
        focus.FocusEnd();
        focus.FocusStart();
        Host.Frames(1, 0.02f);
        Assert.InRange(_camera.StabilityMultiplier, 0.25f, 0.9f);
        Host.Frames(100, 0.02f);
        Assert.InRange(_camera.StabilityMultiplier, 0.85f, 1f);
        Assert.Equal(1, Played("Focus"));
        focus.FocusStart();
        Host.Frames(10, 0.02f);
        Assert.Equal(2, Played("Focus"));
    }

    [Fact]
    public void SecondPressCancelsAndFocusNeedsAimAFocusableWeaponAndNoPowerups()
    {
        var focus = Boot();
        focus.FocusStart();
        Host.Frames(10, 0.02f);
        Assert.True(Time.timeScale < 1f);
        // A second press cancels at once, resetting every multiplier and hiding the mask, and no
        // overload follows.
        focus.FocusStart();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, _camera.SensivityMultiplier);
        Assert.Equal(1f, _camera.StabilityMultiplier);
        Assert.False(_mask.activeSelf);
        Host.Frames(50, 0.02f);
        Assert.Equal(0, Played("Overload"));

        // Without aim, or with a non-focusable weapon, no focus starts and the focus sound count
        // stays at 1.
        _camera.IsAiming = false;
        focus.FocusStart();
        Host.Frames(10, 0.02f);
        _camera.IsAiming = true;
        Engine.Set(_level, "_playerWeapon", new WeaponData());
        focus.FocusStart();
        Host.Frames(10, 0.02f);
        Assert.Equal(1, Played("Focus"));

        var app = Host.Make<App>();
        Engine.Set(app, "_usePowerups", true);
        app.gameObject.SetActive(true);
        var powered = Sniper();
        Host.Frames(1, 0.02f);
        // With _usePowerups set, the new focus object is destroyed after one frame.
        Assert.False(powered);
    }
}
