/*
 * Carries one hit through the event buffer to the impact processors. It records the target, the
 * damage amount, the size and damage type, a point and rotation that the processors treat as local
 * to the target's hit-box root, the IsMine flag and the defense type.
 */
using SYSALIN.Client.Combat;
using SYSALIN.Space;
using Gameplay.Damage;
using Opsive.UltimateCharacterController.Game;
using UnityEngine;

namespace BufferedEvents.Impacts
{
    public class ImpactData : EventBufferData
    {
        public IDamageReceiver Target;
        public float Damage;
        public ImpactSize Size;
        public DamageType DamageType;
        public Vector3 Point;
        public Quaternion Rotation;
        public bool IsMine;
        public DefenseType DefenseType;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImpactData(IDamageReceiver target,DefenseType defenseType, float damage, ImpactSize impactSize, DamageType damageType, Vector3 point, Quaternion rotation, bool isMine)
        {
            Target = target;
            Damage = damage;
            Size = impactSize;
            DamageType = damageType;
            Point = point;
            Rotation = rotation;
            IsMine = isMine;
            // The defense type is kept only for hits with IsMine set. Every other hit stores
            // DefenseType.None whatever was passed in, so only IsMine hits carry a real defense
            // type to the processors.
            DefenseType = !IsMine ? DefenseType.None : defenseType;
            
        }
    }
}
