using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Gameplay.Damage;
using UnityEngine;


namespace VFX
{
    public class DebrisObject : MonoBehaviour, IHitReceiver, IInstancedRenderObject, IEquatable<IInstancedRenderObject>
    {
        [SerializeField] public Mesh mesh;
        [SerializeField] public Mesh meshLod1;
        [SerializeField] public Mesh meshLod2;
        [SerializeField] public Material material;
        [SerializeField] public DebrisDestruction destructionEffects;
        [SerializeField] public Transform instanceTransform;

        public bool isDestroyed;

        public Matrix4x4 cachedLocalToWorldMatrix;
        public Transform Transform {[MethodImpl(MethodImplOptions.NoInlining)] get => transform;}
        public GameObject GameObject {[MethodImpl(MethodImplOptions.NoInlining)] get => gameObject;}
        public bool TransformChanged {[MethodImpl(MethodImplOptions.NoInlining)] get => (transform.hasChanged == true);}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            isDestroyed = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            isDestroyed = false;
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTriggerEnter(Collider other)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InstantiateDestructionEffect(Vector3 impactPos, bool isHitByPlayerShip)
        {
            if (isDestroyed == true)
                return;

            isDestroyed = true;

#if UNITY_EDITOR
            UnityEditor.EditorApplication.delayCall += () => { destructionEffects.InstantiateDestructionVFX(impactPos, isHitByPlayerShip); Destroy(gameObject); };
#else
            destructionEffects.InstantiateDestructionVFX(impactPos, isHitByPlayerShip);
            Destroy(gameObject);
#endif

        }
        #region SYSALIN.Space.IHitReceiver Interface

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
        {
        }
        #endregion

        #region IINstancedRender Interface

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(IInstancedRenderObject other)
        {
            return other?.GetMesh()?.GetInstanceID() == mesh?.GetInstanceID();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Material GetMaterial()
        {
            return material;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mesh GetMesh()
        {
            return mesh;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mesh GetMeshLod1()
        {
            return meshLod1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mesh GetMeshLod2()
        {
            return meshLod2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix4x4 GetWorldMatrix(bool force = false)
        {
            if (TransformChanged == false && force == false)
            {
                return cachedLocalToWorldMatrix;
            }

            cachedLocalToWorldMatrix = transform.localToWorldMatrix;
            transform.hasChanged = false;

            return cachedLocalToWorldMatrix;
        }
        #endregion
    }
}
