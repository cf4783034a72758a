/*
 * Stores a particle system's start size and start speed once, then rescales both from those stored
 * values. Initialize must run before ApplyScale, so repeated scaling does not compound.
 */
using UnityEngine;

namespace Creatures
{
    public class CreatureParticleRegister : MonoBehaviour
    {
        public ParticleSystem       _particleSystem;
        public float                _originParticleStartSize; 
        public float                _originParticleSartSpeed;
    
        public void Initialize()
        {
            _particleSystem = this.gameObject.GetComponent<ParticleSystem>();

            if( null != _particleSystem )
            {
                _originParticleStartSize = _particleSystem.startSize;
                _originParticleSartSpeed = _particleSystem.startSpeed;
            }
        }

        public void ApplyScale( float scaleX )
        {
            // The stored origin is multiplied, not the current value: from a start size of 1,
            // ApplyScale(2) gives 2, and a following ApplyScale(0.5) gives 0.5.
            _particleSystem.startSize = _originParticleStartSize * scaleX;
            _particleSystem.startSpeed = _originParticleSartSpeed * scaleX;
        }
    }
}
