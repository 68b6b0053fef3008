/*
 * Reports when a damageable's hitpoints fall below a percentage threshold. Setup connects
 * OnHitpointsChanged to the hitpoint change channel on the model bus, or the view bus for an
 * individual client. Each update compares the new and previous values as fractions of max
 * hitpoints, checks CheckAndReverse on a downward crossing, then stores the new value as previous.
 */
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Space;
using Code;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class ShipHullEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public Direction hullDamageDirection;
        [SerializeField]
        public int upperThresholdPercentage;
        [SerializeField]
        public int lowerThresholdPercentage;
        /// <summary>
        /// One value shared by every object on the channel; it starts at 0, so the first update
        /// cannot cross.
        /// </summary>
        public float _previousHitpoints;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (!CG_Client.IsIndividualClient)
            {
                mb.Connect<IDamageable, float>(HitpointsValue.VIEW_HIT_POINTS_CHANGED, OnHitpointsChanged);
                return;
            }
            
            vb.Connect<IDamageable, float>(HitpointsValue.VIEW_HIT_POINTS_CHANGED, OnHitpointsChanged);
        }

        public void OnHitpointsChanged(IDamageable affectedObject, float value)
        {
            // Up uses upperThresholdPercentage and Down lowerThresholdPercentage; both test a fall
            // from at-or-above to below, e.g. upper 50 with max 200: 110 (0.55) to 90 (0.45)
            // checks.
            if (hullDamageDirection is Direction.Up)
            {
                if (value / affectedObject.MaxHitPointsValue < upperThresholdPercentage / 100f &&
                    _previousHitpoints / affectedObject.MaxHitPointsValue >= upperThresholdPercentage / 100f)
                    CheckState(CheckResult.CheckAndReverse);
            }
            else
            {
                if (value / affectedObject.MaxHitPointsValue < lowerThresholdPercentage / 100f &&
                    _previousHitpoints / affectedObject.MaxHitPointsValue >= lowerThresholdPercentage / 100f)
                    CheckState(CheckResult.CheckAndReverse);
            }

            // Stored whether or not a check ran, so the next update compares against this value.
            _previousHitpoints = value;
        }
        
        public enum Direction
        {
            Down,
            Up
        } 
    }
}
