/*
 * Reports changes to one ship resource crossing configured thresholds. Setup subscribes a
 * silent-change handler and an audible-change handler: on an individual client through the view
 * bus for this ship's unit, otherwise on the model bus, where both branches subscribe the same
 * handlers. savedAmount links the two: the audible handler compares against it and then overwrites
 * it, while the silent handler only reads it. changeDirection and useThresholds pick the
 * comparison, and a threshold value with no case checks nothing.
 */
using System;
using SYSALIN.Client;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Object;
using FMODUnity;
using UnityEngine;
using SYSALIN.Space;
using Code;
using SYSALIN.Game;

namespace SYSALIN.Ship.Status
{
    public class ShipResourceEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public ResourceType resourceType;
        [SerializeField]
        public ChangeDirection changeDirection;
        /// <summary>
        /// EnumFlags lets the editor set Below and Above together; the switches handle Below, Above
        /// and Below|Above, and None falls to default.
        /// </summary>
        [Client.Utils.EnumFlags]
        [SerializeField]
        public Thresholds useThresholds;
        /// <summary>
        /// Inclusive bound compared directly with raw amounts, as is lowerThreshold.
        /// </summary>
        [SerializeField]
        public int upperThreshold;
        [SerializeField]
        public int lowerThreshold;

        /// <summary>
        /// Starts at 0 and holds the amount from the latest audible change of resourceType.
        /// </summary>
        public float savedAmount;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);

            if (CG_Client.IsIndividualClient)
            {
                vb.NoticeFor(shipStatus.OwnerShip.Unit, "onResourceChangeSilence", OnResourceChangedSilently);
                vb.NoticeFor(shipStatus.OwnerShip.Unit, "onResourceChange", OnResourceChanged);
            }
            else if (PlayerAccessibilityPrefs.GetActivity<PedalToMedalActivity>().Active)
            {
                mb.Subscribe("onResourceChangeSilence", OnResourceChangedSilently);
                mb.Subscribe("onResourceChange", OnResourceChanged);
            }
            else
            {
                mb.Subscribe("onResourceChangeSilence", OnResourceChangedSilently);
                mb.Subscribe("onResourceChange", OnResourceChanged);
            }
        }

        /// <summary>
        /// Receives no resource type, so every silent change is judged whatever resourceType is
        /// set.
        /// </summary>
        public void OnResourceChangedSilently(int newAmount)
        {
            
            // savedAmount is only updated by audible changes, so silent changes leave it as it was.
            switch (changeDirection)
            {
                case ChangeDirection.Down:
                {
                    switch (useThresholds)
                    {
                        case Thresholds.Below | Thresholds.Above:
                            // Passes when either the new or the saved amount lies in the range;
                            // e.g. range 10–20, new 25 and saved 15 still passes through the saved
                            // amount.
                            CheckState(newAmount <= upperThreshold && newAmount >= lowerThreshold ||
                                        savedAmount <= upperThreshold && savedAmount >= lowerThreshold,
                                CheckResult.CheckTrue);
                            break;
                        case Thresholds.Above:
                            // Passes when either amount is at or below upperThreshold.
                            CheckState(newAmount <= upperThreshold || savedAmount <= upperThreshold,
                                CheckResult.CheckTrue);
                            break;
                        case Thresholds.Below:
                            // Passes when either amount is at or above lowerThreshold; e.g. lower
                            // 5, new 2 and saved 8 passes.
                            CheckState(newAmount >= lowerThreshold || savedAmount >= lowerThreshold,
                                CheckResult.CheckTrue);
                            break;
                        default:
                            break;
                    }

                    break;
                }
                case ChangeDirection.Up:
                {
                    switch (useThresholds)
                    {
                        case Thresholds.Below | Thresholds.Above:
                            // Same range test as in the Down case.
                            CheckState(newAmount <= upperThreshold && newAmount >= lowerThreshold ||
                                        savedAmount <= upperThreshold && savedAmount >= lowerThreshold,
                                CheckResult.CheckTrue);
                            break;
                        case Thresholds.Above:
                            // Passes when either amount is at or above upperThreshold.
                            CheckState(newAmount >= upperThreshold || savedAmount >= upperThreshold,
                                CheckResult.CheckTrue);
                            break;
                        case Thresholds.Below:
                            // Passes when either amount is at or below lowerThreshold.
                            CheckState(newAmount <= lowerThreshold || savedAmount <= lowerThreshold,
                                CheckResult.CheckTrue);
                            break;
                        default:
                            break;
                    }

                    break;
                }
            }
        }

        public void OnResourceChanged(ResourceType type, int newAmount)
        {
            // Other resource types return before savedAmount is touched.
            if (type != resourceType)
            {
                return;
            }

            switch (changeDirection)
            {
                case ChangeDirection.Down:
                {
                    switch (useThresholds)
                    {
                        case Thresholds.Below | Thresholds.Above:
                            // Passes when the new amount lands in the range coming from above
                            // upperThreshold; e.g. range 10–20, saved 25 to 18 passes, saved 19 to
                            // 18 does not.
                            CheckState(newAmount <= upperThreshold && newAmount >= lowerThreshold &&
                                        savedAmount > upperThreshold,
                                CheckResult.CheckTrue);
                            break;
                        case Thresholds.Above:
                            // Passes on a move from above upperThreshold to at or below it; e.g.
                            // upper 20: 21 to 20 passes.
                            CheckState(newAmount <= upperThreshold && savedAmount > upperThreshold,
                                CheckResult.CheckTrue);
                            break;
                        case Thresholds.Below:
                            // Needs the new amount at or above lowerThreshold and the saved one
                            // above it; e.g. lower 5: 9 to 6 passes, 9 to 4 fails.
                            CheckState(newAmount >= lowerThreshold && savedAmount > lowerThreshold,
                                CheckResult.CheckTrue);
                            break;
                        default:
                            break;
                    }

                    break;
                }
                case ChangeDirection.Up:
                {
                    switch (useThresholds)
                    {
                        case Thresholds.Below | Thresholds.Above:
                            // Passes when the new amount lands in the range coming from below
                            // lowerThreshold; e.g. range 10–20: 8 to 12 passes.
                            CheckState(newAmount <= upperThreshold && newAmount >= lowerThreshold &&
                                        savedAmount < lowerThreshold,
                                CheckResult.CheckTrue);
                            break;
                        case Thresholds.Above:
                            // Passes on a rise from below upperThreshold to at or above it; e.g.
                            // upper 20: 19 to 20 passes.
                            CheckState(newAmount >= upperThreshold && savedAmount < upperThreshold,
                                CheckResult.CheckTrue);
                            break;
                        case Thresholds.Below:
                            // Needs both amounts at or under lowerThreshold, the saved one
                            // strictly; e.g. lower 5: 3 to 4 passes, 3 to 6 fails.
                            CheckState(newAmount <= lowerThreshold && savedAmount < lowerThreshold,
                                CheckResult.CheckTrue);
                            break;
                        default:
                            break;
                    }

                    break;
                }
            }

            // Stored after the comparison, so each audible change is judged against the one before
            // it.
            savedAmount = newAmount;
        }
        
        public enum ChangeDirection
        {
            Up, Down
        }

        [Flags]
        public enum Thresholds
        {
            None = 0,
            /// <summary>
            /// Values start at bit 1: Below is 2, Above is 4, and both together are 6.
            /// </summary>
            Below = 1 << 1,
            Above = 1 << 2,
        }
    }
}
