/*
 * Every frame, after updates run, particles whose energy exceeds the emitter's maximum are swapped
 * for short-lived splash instances at their positions.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScript_Legacy : MonoBehaviour
{
    public virtual void LateUpdate()
    {
        var ParticlesArray = GetComponent<ParticleEmitter>().particles;
        for (var i = 0; i < GetComponent<ParticleEmitter>().particleCount; i++)
        {
            if (ParticlesArray[i].energy > GetComponent<ParticleEmitter>().maxEnergy)
            {
                var SplashObject = Instantiate(splash, ParticlesArray[i].position, Quaternion.identity);
                // Zeroing the energy ends the particle, so each one triggers at most one splash.
                ParticlesArray[i].energy = 0;
                Destroy(SplashObject.gameObject, 0.5f);
            }
        }

        // Writes the edited array back so the zeroed energies reach the emitter.
        GetComponent<ParticleEmitter>().particles = ParticlesArray;
    }

    public Transform splash;

    public virtual void Main()
    {
    }
}
