/*
 * Caches every ParticleSystem on this object and its children in Awake; SetColor then gives all of
 * them one start color.
 */
using UnityEngine;

public class GetChaEffUI : MonoBehaviour
{
    ParticleSystem[] particles;

    void Awake()
    {
        particles = GetComponentsInChildren<ParticleSystem>();
    }

    public void SetColor(Color c)
    {
        for(int i = 0; i < particles.Length; i++)
        {
            ParticleSystem.MainModule main = particles[i].main;
            main.startColor = c;
        }
    }
}
