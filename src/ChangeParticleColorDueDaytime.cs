/*
 * Sets this particle system's start color to one of four inspector colors, chosen by the name of
 * the scene's RenderSettingsAdditive object. Awake looks that object up. OnEnable applies the
 * color at once when the object exists; otherwise it waits for the static OnLoadLight event, and
 * the lookup is repeated then.
 */
using UnityEngine;

public class ChangeParticleColorDueDaytime : MonoBehaviour
{
    public Color dayInitialColor;
    public Color nightInitialColor;
    public Color overcastInitialColor;
    public Color sunsetInitialColor;

    private ParticleSystem _particleSystem;
    private RenderSettingsAdditive renderSettingsAdditive;

    private void Awake()
    {
        _particleSystem = GetComponent<ParticleSystem>();
        renderSettingsAdditive = FindObjectOfType<RenderSettingsAdditive>();
    }

    private void OnEnable()
    {
        // With no RenderSettingsAdditive yet, the color waits for OnLoadLight. A handler left
        // from an earlier enable is removed first, so one OnDestroy removes the only one.
        RenderSettingsAdditive.OnLoadLight -= UpdateParticleSystem;
        if (renderSettingsAdditive == null)
            RenderSettingsAdditive.OnLoadLight += UpdateParticleSystem;
        else
            UpdateParticleSystem();
    }

    private void OnDestroy()
    {
        RenderSettingsAdditive.OnLoadLight -= UpdateParticleSystem;
    }

    private void UpdateParticleSystem()
    {
        if (!gameObject.activeSelf)
            return;
        
        if (renderSettingsAdditive == null)
            renderSettingsAdditive = FindObjectOfType<RenderSettingsAdditive>();

        // main is a struct of accessors into the particle system, so setting startColor on this
        // copy still changes the system.
        var tempParticleSystemMain = _particleSystem.main;
        tempParticleSystemMain.startColor = TakeColor(renderSettingsAdditive.gameObject.name);
    }

    private Color TakeColor(string _name)
    {
        switch (_name)
		{
			case "CityDay":
				return dayInitialColor;
			case "CityNight":
				return nightInitialColor;
			case "CitySunset":
				return sunsetInitialColor;
			case "CityOvercast":
				return overcastInitialColor;
			// Any other name, matched case-sensitively, falls back to gray and leaves the object
			// active.
			default:
				return Color.gray;
		}
    }
}
