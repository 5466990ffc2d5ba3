/*
 * Tints this object's shared material with the color for the current time of day, chosen from the
 * name of the scene's RenderSettingsAdditive object. Awake looks that object up once. OnEnable
 * applies the color at once if the object was found; otherwise it waits for the static OnLoadLight
 * event, and UpdateMaterial repeats the lookup then.
 */
using UnityEngine;

public class ChangeMaterialColorDueDaytime : MonoBehaviour
{
    public Color dayInitialColor;
    public Color nightInitialColor;
    public Color overcastInitialColor;
    public Color sunsetInitialColor;

    private Renderer _renderer;
    private RenderSettingsAdditive _renderSettingsAdditive;

    private void Awake()
    {
        _renderer = GetComponent<Renderer>();
        _renderSettingsAdditive = FindObjectOfType<RenderSettingsAdditive>();
    }

    private void OnEnable()
    {
        // With no RenderSettingsAdditive yet, the color waits for OnLoadLight. A handler left
        // from an earlier enable is removed first, so one OnDestroy removes the only one.
        RenderSettingsAdditive.OnLoadLight -= UpdateMaterial;
        if (_renderSettingsAdditive == null)
            RenderSettingsAdditive.OnLoadLight += UpdateMaterial;
        else
            UpdateMaterial();
    }

    private void OnDestroy()
    {
        RenderSettingsAdditive.OnLoadLight -= UpdateMaterial;
    }

    private void UpdateMaterial()
    {
        if (!gameObject.activeSelf)
            return;

        if (_renderSettingsAdditive == null)
            _renderSettingsAdditive = FindObjectOfType<RenderSettingsAdditive>();
     
        // Writing to sharedMaterial changes the material asset itself, so every renderer that uses
        // it gets this tint.
        _renderer.sharedMaterial.SetColor("_TintColor", TakeColor(_renderSettingsAdditive.gameObject.name));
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
            // An unknown or differently cased name turns the object off, and the caller still
            // writes the returned black.
            default:
                gameObject.SetActive(false);
                break;
        }

        return Color.black;
    }
}
