/*
 * A carryable that adds each of its stat modifiers to the orbit rigidbody's stats in Awake and
 * removes them again in OnDestroy. As a connected modifier source, it reports the composite weapon
 * of the socket that requested it.
 */
using System.Collections.Generic;
using BufferedEvents.Impacts;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using FMOD.Studio;
using FMODUnity;
using Gameplay.Carryables;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.CompositeWeapons
{
    public partial class CarryableMod
        : CarryableObject, IDescriptiveModifierSource, IModifierSource, IConnectedModifierSource
    {
        public List<StatMod> Modifiers;

        [FormerlySerializedAs("czf")]
        public string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public override void Awake()
        {
            base.Awake();

            // Each modifier is filed under the hash of its stat key, which OnDestroy uses to find
            // and remove it, and gets the socket's connected-type connector.
            foreach (var m in Modifiers)
            {
                var mod = OrbitRigidbody.GetStat(m.key).AddModifier(m.key.GetHashCode(), m.value);
                mod.AddConnector(WeaponSocket.ConnectedType);
            }
        }

        public override void OnDestroy()
        {
            // Socket mods are cleared before the base teardown; the stat entries go after it, by
            // the same hash ids Awake used.
            if (RequestedSocket)
                RequestedSocket.RemoveMods();
            base.OnDestroy();
            foreach (var m in Modifiers)
            {
                OrbitRigidbody.GetStat(m.key).Modifiers.Remove(m.key.GetHashCode());
            }
        }

        public string GetHeader()
        {
            return "";
        }

        public string GetDescription()
        {
            return "";
        }

        public List<IModifierSource> ConnectedSources
        {
            get
            {
                // Builds a new list on each call: empty without a requested socket, otherwise
                // holding just that socket's composite weapon.
                var c = new List<IModifierSource>();

                if (RequestedSocket)
                    c.Add(RequestedSocket.CompositeWeapon);

                return c;
            }
        }
    }
}
