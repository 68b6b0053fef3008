using System.Collections;
using BufferedEvents.Impacts;
using Photon.Pun;

namespace SYSALIN.Space
{
    public partial class DestroyableComponent
    {
        /// <summary>
        /// The orbit object this part belongs to.
        /// </summary>
        public OrbitObject GetParentOrbitObject()
        {
            return _orbitObject;
        }

        [PunRPC]
        public void SetMirrorDamageRemote(bool mirror)
        {
            mirrorDamageToParent = mirror;
        }

        /// <summary>
        /// The owner's state reaches the other clients: its hit points, and its death if it died.
        /// </summary>
        [PunRPC]
        public void SyncDestroy(bool destroyed, float hitPoints)
        {
            if (isDestroyed)
            {
                return;
            }
            _hitPoints = hitPoints;
            if (destroyed)
            {
                DestroyNow();
            }
        }

        /// <summary>
        /// Size of a hit's effect from its share of this part's max hit points: under a tenth is
        /// small, under a third medium, more is large.
        /// </summary>
        public ImpactSize CalculateImpact(float damage)
        {
            float max = MaxHitPointsValue;
            if (max <= 0)
            {
                return ImpactSize.Undefined;
            }
            float share = damage / max;
            return share < 0.1f ? ImpactSize.Small : share < 1f / 3f ? ImpactSize.Medium : ImpactSize.Large;
        }

        /// <summary>
        /// Marks the part dead at once (so a second call stops), passes the parent damage to its
        /// orbit object, then swaps the game objects a frame later.
        /// </summary>
        public IEnumerator DestroyCoroutine()
        {
            isDestroyed = true;
            _hitPoints = 0;
            if (_orbitObject)
            {
                _orbitObject.InformSubcomponentHit(ParentHealthAmount(), null);
            }
            yield return null;
            OnKilledSwapGameObjects();
        }
    }
}
