/*
 * Drives a material's tint, cloud speed and particle speed from the level's wind, and puts the
 * starting values back on destroy. Start reads those values. When the material has all three
 * properties, Start has UpdateMaterial run every 0.2 seconds, and each run recomputes the values
 * from the starting ones, not from the last result.
 */
using UnityEngine;

public class ChangeSpeedDueWind : MonoBehaviour
{
    private Renderer _renderer;

    private float _initialStartCloudSpeed;
    private float _initialStartParticleSpeed;
    
    private Color _initialColor;

    private void Awake()
    {
        _renderer = GetComponent<Renderer>();
    }

    private void Start()
    {
        if (_renderer.sharedMaterial.HasProperty("_TintColor"))
            _initialColor = _renderer.sharedMaterial.GetColor("_TintColor");


        if (_renderer.sharedMaterial.HasProperty("_CloudSpeed"))
            _initialStartCloudSpeed = _renderer.sharedMaterial.GetFloat("_CloudSpeed");

        if (_renderer.sharedMaterial.HasProperty("_ParticleSpeed"))
            _initialStartParticleSpeed = _renderer.sharedMaterial.GetFloat("_ParticleSpeed");

        // Without a LevelController there is no wind to read, so the object is turned off.
        // The starting values are read first: OnDestroy restores them even then.
        if (LevelController.Instance == null)
        {
            gameObject.SetActive(false);
            return;
        }

        if (_renderer.sharedMaterial.HasProperty("_TintColor") && _renderer.sharedMaterial.HasProperty("_CloudSpeed")
                                                               && _renderer.sharedMaterial
                                                                   .HasProperty("_ParticleSpeed"))
            InvokeRepeating("UpdateMaterial", 0.2f, 0.2f);
        else
            Debug.Log(_renderer.sharedMaterial.HasProperty("_Speed"));
    }


    /// <summary>
    /// The shared material is an asset used by every renderer that has it, so the wind-driven
    /// values are undone here.
    /// </summary>
    private void OnDestroy()
    {
        if (_renderer.sharedMaterial.HasProperty("_TintColor"))
            _renderer.sharedMaterial.SetColor("_TintColor", _initialColor);

        if (_renderer.sharedMaterial.HasProperty("_CloudSpeed"))
            _renderer.sharedMaterial.SetFloat("_CloudSpeed", _initialStartCloudSpeed);

        if (_renderer.sharedMaterial.HasProperty("_ParticleSpeed"))
            _renderer.sharedMaterial.SetFloat("_ParticleSpeed", _initialStartParticleSpeed);
    }

    private void UpdateMaterial()
    {
        // The absolute value makes wind non-negative, so sign is always 1. Example: a Wind of -50
        // gives 0.5, so the tint is multiplied by 2.5, cloud speed rises by 0.2 and particle speed
        // rises by 0.5.
        var wind = Mathf.Abs(LevelController.Instance.Wind / 100f);
        var sign = Mathf.Sign(wind);
        _renderer.sharedMaterial.SetColor("_TintColor", _initialColor * (1 + Mathf.Abs(wind * 3f)));
        _renderer.sharedMaterial.SetFloat("_CloudSpeed", _initialStartCloudSpeed + wind * 0.4f * sign);
        _renderer.sharedMaterial.SetFloat("_ParticleSpeed", _initialStartParticleSpeed + wind * sign);
    }
}
