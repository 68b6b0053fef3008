/*
 * Base for diode panels bound to a CellModule. Subclasses supply UpdateDiodes and the power
 * toggle. The base subscribes to the module's auto-cooling event, refreshes on Start and on power
 * changes, and throttles deferred refreshes. Event handlers call MarkDiodesForUpdate, and Update
 * then runs UpdateDiodes at most once per 1/updateRate seconds while a player ship exists.
 */
using SYSALIN.Ship.Modules;
using Gameplay.Carryables;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using System;
using Code.Utilities;
using TMPro;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Views
{
    public abstract class AbstractModuleDiodes : MonoBehaviour
    {
        [SerializeField] public GameObject mediatorParent;

        /// <summary>
        /// With the value 1 the minimum gap between deferred refreshes is 1 second.
        /// </summary>
        public const float updateRate = 1f;

        public readonly AutoUnsubscribeCollection listeners = new();
        public float nextUpdateTimeStamp;
        public bool diodeNeedUpdating = false;

        public CellModule module;

        public abstract void SetPowerStateOfAllDiodes(bool isPowered);

        public abstract void UpdateDiodes();


        public PlayerControlledShip playerShip
        {
            // A direct cast: a ship of another type throws InvalidCastException, while a null ship
            // stays null and stops Update.
            get { return (PlayerControlledShip)module.Ship; }
        }



        public virtual void Start()
        {
            listeners.Subscribe(module.onModuleAutoCoolingStateChanged, OnModuleAutoCoolingStateChanged);

            UpdateDiodes();
        }

        public void OnDestroy()
        {
            listeners.UnsubscribeAll();
        }


        public void OnModuleAutoCoolingStateChanged(CellModule m, bool state)
        {
            UpdateDiodes();
        }


        public virtual void OnPowerStateChange(bool isOn)
        {
            // Power is applied first, so UpdateDiodes evaluates the diodes in their new power
            // state.
            SetPowerStateOfAllDiodes(isOn);
            UpdateDiodes();
        }


        public void Update()
        {
            if (playerShip == null) return;

            if (!diodeNeedUpdating) return;

            // Limit update rate to never call more than x times per second
            if (Time.time >= nextUpdateTimeStamp)
            {
                // At least one light source reacted to the event,
                // eg at least one engine that has auto-cooling has finished cooling
                UpdateDiodes();

                nextUpdateTimeStamp = Time.time + (1.0f / updateRate);
                diodeNeedUpdating = false;
            }
        }


        public virtual bool CheckIfDiodesNeedUpdate()
        {
            return false;
        }


        public void MarkDiodesForUpdate()
        {
            diodeNeedUpdating = true;
        }


        /// <summary>
        /// Critical and warning both set Negative, neutral sets Neutral, and safe sets Positive.
        /// </summary>
        public void SetDiodeCritical(Diode diode)
        {
            diode.SetDiodeColorState(DiodeSetting.ColorState.Negative);
        }


        public void SetDiodeWarning(Diode diode)
        {
            diode.SetDiodeColorState(DiodeSetting.ColorState.Negative);
        }


        public void SetDiodeNeutral(Diode diode)
        {
            diode.SetDiodeColorState(DiodeSetting.ColorState.Neutral);
        }


        public void SetDiodeSafe(Diode diode)
        {
            diode.SetDiodeColorState(DiodeSetting.ColorState.Positive);
        }
    }
}
