/*
 * Gathers every ParticleSystem on this object and its children once at start; the multiplier
 * defaults to 1.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        public float multiplier = 1;
        
        // Use this for initialization
        private void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (var system in systems)
            {
            }
        }

    }
}
