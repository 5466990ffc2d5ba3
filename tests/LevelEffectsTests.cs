/*
 * Tests the level-effect components: time-of-day tinting of materials and particles, wind-driven
 * particle and material changes, and hiding objects by level name. A RenderSettingsAdditive object
 * whose name gives the time of day ("CityNight" or "Desert") is added before or after the effects.
 * Wind comes from a LevelController built by Level. Effects are added to inactive objects and then
 * activated, so they start only after the test has set their fields.
 */
using UnityEngine;
using Xunit;

public class LevelEffectsTests
{
    private static readonly Color Night = new Color(0f, 0f, 0.5f);
    private static readonly Color Tint = new Color(0.2f, 0.2f, 0.2f);

    /// <summary>
    /// Builds the level inactive, sets its private wind and level data, then activates it. The
    /// default scene name contains "Night", which the level-filter test relies on.
    /// </summary>
    private static void Level(float wind, string scene = "City_Night_03")
    {
        var level = Host.Make<LevelController>();
        Engine.Set(level, "_wind", wind);
        Engine.Set(level, "_levelData", new LevelData { SceneName = scene });
        level.gameObject.SetActive(true);
    }

    /// <summary>
    /// The optional setter runs before activation, so a value such as nightInitialColor is already
    /// in place when the component starts.
    /// </summary>
    private static void Effect<T>(Component body, System.Action<T> set = null) where T : MonoBehaviour
    {
        var effect = body.gameObject.AddComponent<T>();
        set?.Invoke(effect);
        body.gameObject.SetActive(true);
    }

    private static Material Tinted()
    {
        var renderer = Host.Make<Renderer>();
        renderer.sharedMaterial = new Material();
        // Returns the renderer's shared material, so later asserts read the color the effect wrote
        // into it.
        Effect<ChangeMaterialColorDueDaytime>(renderer, e => e.nightInitialColor = Night);
        return renderer.sharedMaterial;
    }

    private static ParticleSystem Particles()
    {
        var particles = Host.Make<ParticleSystem>();
        Effect<ChangeParticleColorDueDaytime>(particles, e => e.nightInitialColor = Night);
        return particles;
    }

    private static Renderer Windy(params string[] properties)
    {
        var renderer = Host.Make<Renderer>();
        renderer.sharedMaterial = new Material();
        renderer.sharedMaterial.SetColor("_TintColor", Tint);
        foreach (var property in properties)
        {
            renderer.sharedMaterial.SetFloat(property, 1f);
        }
        Effect<ChangeSpeedDueWind>(renderer);
        return renderer;
    }

    [Fact]
    public void TimeOfDayTintsWhetherItLoadsBeforeOrAfter()
    {
        Host.Boot();
        var early = Tinted();
        var earlyParticles = Particles();
        // The light object comes after the first pair of effects and before the second pair, so
        // both orders are checked against the night color.
        new GameObject("CityNight").AddComponent<RenderSettingsAdditive>();
        Assert.Equal(Night, early.GetColor("_TintColor"));
        Assert.Equal(Night, earlyParticles.main.startColor.color);
        Assert.Equal(Night, Tinted().GetColor("_TintColor"));
        Assert.Equal(Night, Particles().main.startColor.color);
    }

    [Fact]
    public void ObjectsEnabledAgainBeforeTheLightLoadsLeaveNoHandlerWhenDestroyed()
    {
        Host.Boot();
        var material = Tinted();
        var particles = Particles();
        // Each object is disabled and enabled again before any light exists, then destroyed. The
        // one frame below lets the destroy take effect.
        foreach (var go in new[] { Object.FindObjectOfType<ChangeMaterialColorDueDaytime>().gameObject, particles.gameObject })
        {
            go.SetActive(false);
            go.SetActive(true);
            Object.Destroy(go);
        }
        Host.Frames(1);
        material.SetColor("_TintColor", Tint);
        // The light arrives only after both objects are gone. The material keeping Tint shows that
        // no leftover handler applied the night color.
        new GameObject("CityNight").AddComponent<RenderSettingsAdditive>();
        Assert.Equal(Tint, material.GetColor("_TintColor"));
        Assert.NotEqual(Night, particles.main.startColor.color);
    }

    [Fact]
    public void UnknownTimeOfDayHidesTheTintedObjectAndGraysParticles()
    {
        Host.Boot();
        // An unknown time of day makes the material effect write black and remove its own object,
        // while particles get gray.
        new GameObject("Desert").AddComponent<RenderSettingsAdditive>();
        var material = Tinted();
        Assert.Equal(Color.black, material.GetColor("_TintColor"));
        Assert.False(Object.FindObjectOfType<ChangeMaterialColorDueDaytime>());
        Assert.Equal(Color.gray, Particles().main.startColor.color);
    }

    [Fact]
    public void WindDrivesParticlesAndMaterialsFromTheirStartValues()
    {
        Host.Boot();
        var camera = Host.Make<Camera>();
        // The camera is turned 90° about the Y axis. With it, the world-space force below is
        // expected along -Z with X near zero.
        camera.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        camera.gameObject.SetActive(true);
        Level(20f);
        var particles = Host.Make<ParticleSystem>();
        Effect<ChangeParticleEmissionDueWind>(particles);
        var material = Windy("_CloudSpeed", "_ParticleSpeed");
        var partial = Windy("_CloudSpeed").sharedMaterial;
        // After 0.5 s at wind 20, emission is still at its start value of 10, while _CloudSpeed
        // has moved from 1 to 1.08.
        Host.Frames(5, 0.1f);
        Assert.Equal(10f, particles.emission.rateOverTimeMultiplier);
        Assert.Equal(1.08f, material.sharedMaterial.GetFloat("_CloudSpeed"), 4);

        // After 1.1 s in total, wind 20 has doubled emission from 10 to 20 and the start speed
        // from 1 to 2.
        Host.Frames(6, 0.1f);
        Assert.Equal(20f, particles.emission.rateOverTimeMultiplier);
        Assert.Equal(1001, particles.main.maxParticles);
        Assert.Equal(2f, particles.main.startSpeedMultiplier);
        var force = particles.forceOverLifetime;
        Assert.Equal(ParticleSystemSimulationSpace.World, force.space);
        Assert.True(force.zMultiplier < -0.89f && System.Math.Abs(force.xMultiplier) < 1e-4f);

        // Wind is changed on the live level. Ten more frames bring emission to 5 and the start
        // speed to 0.5, half their start values.
        Engine.Set(LevelController.Instance, "_wind", -10f);
        Host.Frames(10, 0.1f);
        Assert.Equal(5f, particles.emission.rateOverTimeMultiplier);
        Assert.Equal(0.5f, particles.main.startSpeedMultiplier);
        Assert.Equal(Tint * 1.3f, material.sharedMaterial.GetColor("_TintColor"));
        Assert.Equal(1.1f, material.sharedMaterial.GetFloat("_ParticleSpeed"), 4);
        // This material has only _CloudSpeed set and is left at 1, unlike the material that has
        // both speed properties.
        Assert.Equal(1f, partial.GetFloat("_CloudSpeed"));

        // Destroying the effect's object puts the shared material back to its start tint and speed
        // after one frame.
        Object.Destroy(material.gameObject);
        Host.Frames(1);
        Assert.Equal(Tint, material.sharedMaterial.GetColor("_TintColor"));
        Assert.Equal(1f, material.sharedMaterial.GetFloat("_CloudSpeed"));
    }

    [Fact]
    public void WindlessLevelLeavesParticlesAndTheSharedMaterial()
    {
        Host.Boot();
        var particles = Host.Make<ParticleSystem>();
        Effect<ChangeParticleEmissionDueWind>(particles);
        var renderer = Windy("_CloudSpeed", "_ParticleSpeed");
        // With no LevelController, the wind effect deactivates its renderer's object, and the
        // particle emission stays at 10.
        Host.Frames(20, 0.1f);
        Assert.False(renderer.gameObject.activeSelf);
        Assert.Equal(10f, particles.emission.rateOverTimeMultiplier);

        Object.Destroy(renderer.gameObject);
        Host.Frames(1);
        Assert.Equal(Tint, renderer.sharedMaterial.GetColor("_TintColor"));
        Assert.Equal(1f, renderer.sharedMaterial.GetFloat("_CloudSpeed"));
    }

    [Fact]
    public void LevelFilterHidesObjectsListedForTheLevel()
    {
        Host.Boot();
        var filter = Host.Make<FilterByLevel>();
        filter.levelNames = new[] { "Night" };
        filter.gameObject.SetActive(true);
        // The first filter was enabled before the level existed and stays active. The two filters
        // made afterwards are checked against the scene name: "Night" hides one, "Desert" alone
        // does not.
        Level(0f);
        var matched = Host.Make<FilterByLevel>();
        matched.levelNames = new[] { "Desert", "Night" };
        matched.gameObject.SetActive(true);
        var other = Host.Make<FilterByLevel>();
        other.levelNames = new[] { "Desert" };
        other.gameObject.SetActive(true);
        Assert.True(filter.gameObject.activeSelf);
        Assert.False(matched.gameObject.activeSelf);
        Assert.True(other.gameObject.activeSelf);
    }
}
