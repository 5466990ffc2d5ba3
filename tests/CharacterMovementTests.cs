/*
 * Checks that the body follows the camera's sway: after each 0.1 s frame the body must sit at its
 * anchor, moved on z by -2 (the movement amplitude) times the camera's x angle. At frame 50 the
 * test raises stability, moves the body and calls Reset, which must adopt the new anchor; from
 * frame 70 the angle must stay within 0.26 instead of 1.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

public class CharacterMovementTests
{
    [Fact]
    public void CharacterSwaysSidewaysWithTheCameraAroundItsAnchor()
    {
        Host.Boot();
        var camera = Host.Make<CameraMovement>();
        Engine.Set(camera, "_swayAmplitude", 1f);
        Engine.Set(camera, "_swaySpeed", 2f);
        // Turned 90 degrees about y the camera faces +x, so the sideways offset is expected on z
        // alone.
        camera.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        camera.gameObject.SetActive(true);
        var body = Host.Make<CharacterMovement>();
        Engine.Set(body, "_movementAmplitude", 2f);
        Engine.Set(body, "_cameraMovement", camera);
        body.transform.position = new Vector3(1f, 0f, 5f);
        body.gameObject.SetActive(true);

        var sway = 0f;
        for (var i = 0; i < 100; i++)
        {
            if (i == 50)
            {
                camera.StabilityMultiplier = 4f;
                body.transform.position = new Vector3(10f, 0f, 0f);
                body.Reset();
            }
            Engine.Frame(0.1f);
            var anchor = i < 50 ? new Vector3(1f, 0f, 5f) : new Vector3(10f, 0f, 0f);
            Assert.True(body.transform.position == anchor + new Vector3(0f, 0f, -2f * camera.Angle.x));
            Assert.InRange(Math.Abs(camera.Angle.x), 0f, i < 70 ? 1f : 0.26f);
            sway = Math.Max(sway, Math.Abs(camera.Angle.x));
        }
        // The sway must actually move the camera, not stay at zero.
        Assert.True(sway > 0.05f);
    }
}
