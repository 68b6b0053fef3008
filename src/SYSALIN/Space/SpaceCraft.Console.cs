using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The craft as a target: its faction and identity.
        /// </summary>
        public OrbitTarget OrbitTarget => GetComponent<OrbitTarget>() ?? gameObject.AddComponent<OrbitTarget>();

        /// <summary>
        /// The craft's faction as other crafts see it: its faction number.
        /// </summary>
        public FactionData FactionData => new FactionData(faction);

        /// <summary>
        /// The hit points the craft starts with: its maximum before modifiers.
        /// </summary>
        public float HitPointsInit
        {
            get => MaxHitPoints.BaseValue;
            set => MaxHitPoints.SetBaseValue(value);
        }

        public List<CellModule> Modules => GetComponentsInChildren<CellModule>(true).ToList();
        public List<EngineComponent> Engines => GetComponentsInChildren<EngineComponent>(true).ToList();
        public List<UnityEngine.Camera> Cameras => GetComponentsInChildren<UnityEngine.Camera>(true).ToList();
        public List<Light> ShipLights => GetComponentsInChildren<Light>(true).ToList();

        public int Power;
        public int MaxPower;
        public bool ShieldsPowered;
        private int _buildPointCapacityUpgrade;

        public void PowerShieldsOn(bool on) => ShieldsPowered = on;

        public void DrainAllPower()
        {
            Power = 0;
            foreach (var module in Modules)
            {
                module.SetPower(false);
            }
        }

        /// <summary>
        /// Damage at a point of the hull, of the kind of the hit; the hull takes it as damage
        /// from no source.
        /// </summary>
        public void ApplyDamage(float amount, Vector3 position, SpaceCrafts.HitType hitType)
        {
            ApplyDamage(amount, DamageClass.Unknown, default);
        }

        public int GetBuildPointCapacityUpgrade() => _buildPointCapacityUpgrade;

        public void SetBuildPointCapacityUpgrade(int value) => _buildPointCapacityUpgrade = value;
    }
}
