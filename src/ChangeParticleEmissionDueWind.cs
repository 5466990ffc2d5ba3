/*
 * Scales a particle system's emission, particle cap and start speed with the level's wind, and
 * pushes particles along one wind direction. Start records the starting rate and cap and fixes the
 * direction. It then has UpdateParticles run once a second, reading the wind from LevelController
 * each time.
 */
using UnityEngine;

public class ChangeParticleEmissionDueWind : MonoBehaviour
{
    private ParticleSystem _particleSystem;

    private int initialMaxParticles;
    private float initialEmissionRate;
    private float initialStartSpeed;

    /// <summary>
    /// Static, so the first instance that computes it sets the direction for all instances, and
    /// later ones skip the computation while it is nonzero.
    /// </summary>
    private static Vector3 windDirection = Vector3.zero;

    private void Awake()
    {
        _particleSystem = GetComponent<ParticleSystem>();
    }

    private void Start()
    {
        initialMaxParticles = _particleSystem.main.maxParticles;
        initialEmissionRate = _particleSystem.GetEmissionRate();

        if (windDirection == Vector3.zero && Camera.main != null && LevelController.Instance != null)
        {
            // Wind over 20 gives x, and y is random within ±0.5. The normalized vector is turned
            // from camera space into world space.
            windDirection = Camera.main.transform.TransformDirection(Vector3.Normalize
                (new Vector3(LevelController.Instance.Wind / 20f, Random.Range(-0.5f, 0.5f), 0f)));
        }

        Debug.DrawRay(transform.position, windDirection, Color.cyan, 40f);
        
        // Called by name, so renaming UpdateParticles stops the updates without a compile error.
        InvokeRepeating("UpdateParticles", 1f, 1f);
    }

    private void UpdateParticles()
    {
        if (LevelController.Instance == null)
            return;

        // Example: a Wind of 10 gives 0.5, so the emission rate is multiplied by 1.5, the cap
        // rises by 1 through Ceil and the start speed is multiplied by 1.5.
        var wind = LevelController.Instance.Wind / 20f;

        _particleSystem.SetEmissionRate(initialEmissionRate * (1 + wind));

        var tempParticleSystemMain = _particleSystem.main;
        tempParticleSystemMain.maxParticles = initialMaxParticles + (int)Mathf.Ceil(wind);
        tempParticleSystemMain.startSpeedMultiplier = 1 + wind;

        var tempParticleSystemForceOverLifetimeModule = _particleSystem.forceOverLifetime;
        tempParticleSystemForceOverLifetimeModule.space = ParticleSystemSimulationSpace.World;
        tempParticleSystemForceOverLifetimeModule.xMultiplier = windDirection.x;
        tempParticleSystemForceOverLifetimeModule.yMultiplier = windDirection.y;
        tempParticleSystemForceOverLifetimeModule.zMultiplier = windDirection.z;
    }
}
