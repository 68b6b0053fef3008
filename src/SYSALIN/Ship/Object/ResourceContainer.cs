/*
 * A carryable container holding an amount of one resource type. Awake takes the starting amount
 * from the object's stored extra data when present, else from the serialized field, and sets
 * Amount to it. Every write to Amount raises OnResourceUpdated, which indicators such as
 * ResourceContainerAmountIndicator use to redraw. Over Photon the local side sends the amount
 * after the base class's data, and remote sides apply it.
 */
using SYSALIN.Client;
using ExitGames.Client.Photon;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Objects.ItemAssist;
using Photon.Pun;
using Sirenix.OdinInspector;
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Serialization;



namespace SYSALIN.Ship.Object
{
    public partial class ResourceContainer : SYSALIN.Objects.CarryableObject
    {
        [SerializeField] public ResourceType resourceType;
        [SerializeField] public float amount;

        /// <summary>
        /// Upper bound as a modifiable value, 389 unless modified; Amount itself is not limited to
        /// it.
        /// </summary>
        public ModifiableFloat MaxAmount = new ModifiableFloat(389f);

        public float startingAmount;
        public float StartingAmount { get => startingAmount; set => startingAmount = value; }

        public event Action OnResourceUpdated;

        /// <summary>
        /// The table the amount travels in.
        /// </summary>
        [NonSerialized] public readonly ResourceSerializedData serializedData = new ResourceSerializedData();

        /// <summary>
        /// A starting value stored with the object's extra data under <paramref name="key"/>, or
        /// the serialized starting amount when none is stored.
        /// </summary>
        /// <summary>
        /// Takes the container out of play: it leaves any carrier and holds nothing.
        /// </summary>
        public void ResetCarryable()
        {
            ReleaseFromCarrier();
            // Going through the property raises OnResourceUpdated, so an indicator shows the empty
            // state.
            Amount = 0f;
        }

        /// <summary>
        /// Stops sending the container's state over the network.
        /// </summary>
        public void StopAsyncSync()
        {
            if (photonView != null)
            {
                photonView.Synchronization = ViewSynchronization.Off;
            }
        }

        public object GetInitialData(string key)
        {
            var stored = _extraData?[key];
            // A stored entry is converted to float; either way the result is a boxed float, which
            // Awake casts back.
            return stored != null ? stored.ToObject<float>() : (object)startingAmount;
        }

        public virtual float Amount
        {
            get => amount;
            set
            {
                amount = value;
                // Raised on every write, even when the new value equals the old one.
                OnResourceUpdated?.Invoke();
            }
        }

        public override void Awake()
        {
            base.Awake();
            StartingAmount = (float)GetInitialData(nameof(StartingAmount));
            Amount = StartingAmount;
            serializedData.Clear();
            serializedData.Add(this.amount);
        }

        public ResourceType ResourceType => resourceType;

        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // The base class writes or reads its own items first; both sides follow the same
            // order, so the amount item always comes after them in the stream.
            base.OnPhotonSerializeView(stream, info);

            if (info.Sender.IsLocal)
            {
                if (stream.IsWriting)
                {
                    serializedData.Clear();
                    serializedData.Add(amount);
                    stream.SendNext(serializedData);
                }
            }
            else
            {
                if (stream.IsReading)
                {
                    var serializedData = (Hashtable)stream.ReceiveNext();
                    if (serializedData is null) return;
                    // Only a table carrying the key amount changes the value; setting it through
                    // Amount notifies listeners on the remote side too.
                    if (serializedData.ContainsKey("amount"))
                    {
                        Amount = (float)serializedData["amount"];
                    }
                }
            }
        }

        public void SetAmount(float newAmount)
        {
            Amount = newAmount;
        }
    }
}
