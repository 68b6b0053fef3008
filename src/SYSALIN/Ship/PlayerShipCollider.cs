/*
 * A collision component for the player ship that exposes its colliders through the Colliders
 * property, which reads and writes the serialized _colliders array.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Object;
using UnityEngine;

namespace SYSALIN.Ship
{
    public class PlayerShipCollider : MonoBehaviour, ICollisionComponent
    {
        public Collider[] _colliders;
        public IOrbitObject MyObject {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public Collider[] Colliders {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _colliders;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _colliders = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
        }
    }
}
