/*
 * Scales the start size and speed of every particle system on this object and its children by
 * multiplier, then clears and replays each one so the change shows at once.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
public class ParticleSystemMultiplier : MonoBehaviour
{
    public float multiplier = 1;  

    private void Start()
    {
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem system in systems)
        {
            ParticleSystem.MainModule mainModule = system.main;
            mainModule.startSizeMultiplier *= multiplier;
            mainModule.startSpeedMultiplier *= multiplier;
            // Lifetime gets half the effect: a multiplier of 2 gives Lerp(2, 1, 0.5) = 1.5.
            mainModule.startLifetimeMultiplier *= Mathf.Lerp(multiplier, 1, 0.5f);

            system.Clear();
            system.Play();
        }
    }
}

}
