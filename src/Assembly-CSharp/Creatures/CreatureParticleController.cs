/*
 * Scales child particle effects along with their creature. Awake initializes each
 * CreatureParticleRegister found on this object or its children and keeps it.
 * SetParticleScaleByCreatureScaleTo then passes one scale factor to each kept register.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Creatures
{
    public class CreatureParticleController : MonoBehaviour
    {
        private List<CreatureParticleRegister> _childParticleRegisgerList = new List<CreatureParticleRegister>(); 

        void Awake()
        {
            var array = transform.GetComponentsInChildren<CreatureParticleRegister>();

            for( int i = 0; i < array.Length; ++i )
            {
                array[i].Initialize();
                _childParticleRegisgerList.Add(array[i]);
            }
        }

        public void SetParticleScaleByCreatureScaleTo( Vector3 scale )
        {
            for( int i = 0; i < _childParticleRegisgerList.Count; ++i )
            {
                // Only the x component is used, so the scale is treated as uniform: a scale of (2,
                // 3, 1) makes every register use a factor of 2.
                _childParticleRegisgerList[i].ApplyScale( scale.x );
            }
        }
    }
}
