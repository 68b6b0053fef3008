/*
 * Build box that carries a composite weapon identified by a GUID reference. Its context header,
 * its build size and the module it spawns all come from the resolved weapon data, so WeaponDataRef
 * must resolve before BuildModule or GetBuildSize is called. For networked serialization it writes
 * the weapon data, its default driving program and any linked barrel as asset keys into a JObject
 * that it keeps between calls.
 */
using SYSALIN.Client.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Photon.Pun;
using ResourceAssets;
using System;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Ship.Object
{
    public partial class CompositeWeaponBuildBox : BuildBox
    {
        public CompositeWeaponDataRef WeaponDataRef;

        /// <summary>
        /// Keys of the weapon's driving program, its weapon data and its linked barrel in the
        /// extra data.
        /// </summary>
        public const string drivingProgramKey = "drivingProgram";
        public const string currentWeaponDataKey = "weaponData";
        public const string barrelDataKey = "barrelData";

        [NonSerialized] public JObject extraJData;

        /// <summary>
        /// The barrel linked to the weapon in this box, or null.
        /// </summary>
        [NonSerialized] public WeaponBarrelBase LinkedBarrel;

        public override SYSALIN.Client.Player.Interactions.ContextInfoViewModel ContextInfo
        {
            get
            {
                // The header is null when the reference resolves to no weapon data.
                var weaponName = WeaponDataRef.Get()?.WeaponName;
                return new SYSALIN.Client.Player.Interactions.ContextInfoViewModel { Header = weaponName };
            }
        }

        /// <summary>
        /// Makes this box carry <paramref name="data"/>'s weapon.
        /// </summary>
        public void SetData(Gameplay.CompositeWeapons.CompositeWeaponData data)
        {
            // A null argument stores the empty GUID, which leaves the box with no weapon.
            WeaponDataRef = new CompositeWeaponDataRef { guid = data != null ? data.ContainerGuid : GUIDUnion.Empty };
        }

        public override bool SerializeExtraData => true;

        public override JObject ExtraJData
        {
            get
            {
                if (extraJData == null)
                    extraJData = new JObject();

                // Missing weapon data writes empty strings under both keys rather than removing
                // them.
                extraJData[drivingProgramKey] = WeaponDataRef.Get()?.DefaultDrivingProgramData.AssetKey ?? string.Empty;
                
                var currentWeaponData = WeaponDataRef.Get();
                extraJData[currentWeaponDataKey] = currentWeaponData?.AssetKey ?? string.Empty;

                // The barrel key is written only while a barrel is linked. Because the same
                // JObject is reused, a barrel key written earlier stays after the link is gone.
                if (LinkedBarrel != null)
                {
                    var barrelDataRef = new BarrelDataRef(LinkedBarrel);
                    if (barrelDataRef != null)
                    {
                        extraJData[barrelDataKey] = barrelDataRef.AssetKey;
                    }
                }
                return extraJData;
            }

            // Extra keys in an assigned object are kept; the next read rewrites only the weapon
            // and barrel keys.
            set => extraJData = value;
        }

        public override CellModule BuildModule(BuildSocket targetLocation)
        {
            CompositeWeaponModule moduleToSpawn;

            // BuildInstance supplies the module prefab through the out parameter.
            WeaponDataRef.Get().BuildInstance(this, out moduleToSpawn);

            ModuleLibrary moduleLibrary = targetLocation.AttachedHull.Ship.MyModuleLibrary;
            ModuleController moduleCreated = AddModuleFromPrefab(SYSALIN.Space.Simulation.MNetworkServerPlayer.playerId, moduleLibrary, moduleToSpawn, targetLocation);

            // A fresh part id ties the spawned module to the weapon data's asset key and to the
            // ship's library key.
            moduleCreated.CID = new ShipPartID();
            moduleCreated.CID.prefabKey = WeaponDataRef.AssetKey;
            moduleCreated.CID.libraryKey = moduleLibrary.LibraryKey;
            return moduleCreated;
        }   

        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            base.OnPhotonInstantiate(info);
        }

        public override BuildSize GetBuildSize()
        {
            var size = WeaponDataRef.Get().SizeInCells;
            // The cell size minus one is clamped into BuildSize's Small to Large range. A weapon
            // of n cells therefore maps to enum value n−1 whenever that value lies in the range.
            return (BuildSize)Mathf.Clamp(size - 1, (int)BuildSize.Small, (int)BuildSize.Large);
        }
    }
}
