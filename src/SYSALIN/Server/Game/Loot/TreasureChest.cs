/*
 * Drives a chest whose open flag is a change-responsive property on its space. SetOpen, also
 * reachable as the RequestOpenChest RPC, writes 1 or 0, and TryOpenChest responds to each change.
 */
using SYSALIN.Ship.Hull;
using DG.Tweening;
using ExitGames.Client.Photon;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;
using Gameplay.Loot;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Objects;
using SYSALIN.Space;
using ResourceAssets;

namespace SYSALIN.Server.Game.Loot
{
    public partial class TreasureChest : OrbitObject
    {
        [SerializeField]
        public CarryablesSocket chestSocket;
        public ChangeResponsiveBool IsOpen;
        [SerializeField]
        public Collider switchCollider;
        [System.NonSerialized]
        public GUIDUnion ItemToSpawn;
        public UnityEvent OnTreasureOpen;
        public int[] spawnedItemsTagsGuids;
        
        public override void Awake()
        {
            base.Awake();
            IsOpen = new ChangeResponsiveBool(Space.OccupantEntity);
            // Registering here ties every later change of IsOpen to TryOpenChest.
            Space.RegisterChangeResponsiveProperty(IsOpen, TryOpenChest);
        }
        
        
        public bool TryOpenChest(bool oldVal, bool newVal)
        {
            // Opening hides the switch collider and any MeshRenderer on its object, clears the
            // socket payload and raises OnTreasureOpen. A false value changes nothing, and true is
            // returned either way.
            if (newVal == true)
            {
                switchCollider.enabled = false;
                if (switchCollider.TryGetComponent(out MeshRenderer mr))
                {
                    mr.enabled = false;
                }
                
                chestSocket.ClearPayload();
                OnTreasureOpen?.Invoke();
            }

            return true;
        }

        [PunRPC]
        public void RequestOpenChest(bool setToOn)
        {
            SetOpen(setToOn);
        }
        
        /// <summary>
        /// Adds nothing to the base serialization.
        /// </summary>
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);
        }

        public void SetOpen(bool open)
        {
            if (open)
            {
                // The flag is written as a number: 1 for open and 0 for closed.
                Space.SetPropertyChange(IsOpen, 1);
            }
            else
            {
                Space.SetPropertyChange(IsOpen, 0);
            }
        }
        
        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            base.OnPhotonInstantiate(info);
        }

    }
}
