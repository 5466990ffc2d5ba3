/*
 * Reads and writes a particle system's emission rate over time through its emission module's
 * rateOverTimeMultiplier.
 */
using UnityEngine;

public static class ParticleSystemExtensions
{
    public static float GetEmissionRate(this ParticleSystem particleSystem)
    {
        return particleSystem.emission.rateOverTimeMultiplier;
    }

    public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
    {
        var emission = particleSystem.emission;
        // The module is a struct copy, yet in Unity writing through it still changes the system.
        emission.rateOverTimeMultiplier = emissionRate;
    }
}
