using System;
using UnityEngine;
using ResourceAssets;
using Gameplay.Damage;
using Gameplay.Utilities;
namespace Gameplay.CompositeWeapons {
    /// <summary>
    /// Baseclass for all weapon elements.
    /// Weapon elements are modular parts that are assembled together to form the user's currently equipped weapon.
    /// </summary>
    public abstract class WeaponElement : MonoBehaviour, ISelfReferencingResourceAsset, IModifierSource {
        public bool Initialized = false;

        /// <summary>
        /// Refrence to the composite weapon module on the player 
        /// </summary>
        [SerializeField] public CompositeWeaponModule WeaponBase; //This MonoBehavior lives on localPlayer -> Character Model -> Anim Model

        /// <summary>
        /// The module this element is mounted on; the same as WeaponBase.
        /// </summary>
        public CompositeWeaponModule CompositeWeaponModule => WeaponBase;

        /// <summary>
        /// The weapon data of the module this element is mounted on.
        /// </summary>
        public CompositeWeapon CompositeWeapon => WeaponBase != null ? WeaponBase.CompositeWeapon : null;

        /// <summary>
        /// GUID unique to this element for the sync objects system
        /// </summary>
        [SerializeField] public GUIDUnion assetGUID;

        [NonSerialized] public ModifiableFloat Accuracy;
        [NonSerialized] public ModifiableFloat Damage;
        [NonSerialized] public ModifiableFloat ProjectileSpeed;
        [NonSerialized] public ModifiableFloat Range;
        [NonSerialized] public ModifiableFloat FireRate;

        /// <summary>
        /// Unused right now but seems usefull
        /// </summary>
        public Action OnInitialized;

        /// <summary>
        /// Throws if WeaponBase or its Owner is unset, so this must only be read after Init.
        /// </summary>
        public bool IsTaken => WeaponBase.IsTaken;

        /// <summary>
        /// Toggles if the weapon responds to input by default or not.
        /// </summary>
        public virtual bool ListenForInput {
            get => IsTaken;
        }

        /// <summary>
        /// Base initialization function.
        /// Sets the base weapon module refrence, and registers events.
        /// </summary>
        /// <param name="module"></param>
        public virtual void Init(CompositeWeaponModule module) {
            // Stats are registered only after WeaponBase is set, and subclasses overriding Init
            // have to call the base to get them.
            WeaponBase = module;
            RegisterStat(StatType.ProjectileSpeed, ref ProjectileSpeed);
            RegisterStat(StatType.Accuracy, ref Accuracy);
            RegisterStat(StatType.Damage, ref Damage);
            RegisterStat(StatType.Range, ref Range);
            RegisterStat(StatType.FireRate, ref FireRate);
        }

        /// <summary>
        /// Points the stat field at the module's stat of that type, so the element reads the
        /// weapon's value with its mods; a type the module lacks keeps the field as it was.
        /// </summary>
        public void RegisterStat<T>(StatType type, ref T statData) where T : ModifiablePrimitive {
            if (WeaponBase != null && WeaponBase.Stats != null
                && WeaponBase.Stats.Stats.TryGetValue((int)type, out var stat) && stat.Data is T data)
                statData = data;
        }

        /// <summary>
        /// Mounts the element on the ship's weapon module, initialising it once.
        /// </summary>
        public void AttachToShip(CompositeWeaponModule module) {
            if (Initialized && WeaponBase == module) return;
            Init(module);
            Initialized = true;
            OnInitialized?.Invoke();
        }

        /// <summary>
        /// Shows or hides the element with its game object.
        /// </summary>
        public virtual void EnableElement(bool enable) {
            gameObject.SetActive(enable);
        }

        //Resourc Asset Methods

        /// <summary>
        /// ISelfReferencingResourceAsset impl
        /// Sets the corrisponding weaponContainer GUID for syncronization of assets.
        /// </summary>
        /// <returns name="GUIDUnion">GUIDUnionnewGUID</returns>
        public GUIDUnion ContainerGuid { get => assetGUID; set => assetGUID = value; }
    }
}
