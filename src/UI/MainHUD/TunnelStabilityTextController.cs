/*
 * Turns void tunnel stability into a percentage on one label. The stable and unstable overloads
 * measure the seconds elapsed on server time since a state timestamp and compare them with a
 * randomly drawn duration until the tunnel turns unstable. They pass a whole number to the int
 * overload, which writes the label text. The random draw is cached against the stable state object
 * and an entry timestamp, so a new value is drawn only when either of them changes. _enabled is
 * only set and read back; the update methods do not check it.
 */
using System;
using SYSALIN.Client.UI.Ingame;
using UnityEngine;
using UnityEngine.UIElements;
using Gameplay.Ship.VoidJump;
using SYSALIN.Space;

namespace UI.MainHUD
{
    public class TunnelStabilityTextController
    {
        // If UPDATE_RATE == 500 => we update it every 500 ms = 0.5s
        public const int UPDATE_RATE = 500; // ms

        /// <summary>
        /// Label every update writes to; the int overload logs and returns when it is null.
        /// </summary>
        public Label _tunnelStabilityValue;
        public bool _enabled;

        public IVisualElementScheduledItem CurrentTextSchedule;

        /// <summary>
        /// Cache key and value for the random duration shared by both overloads.
        /// </summary>
        private VoidJumpTravellingStable _durationDrawnFor;
        private int _durationDrawnAt;
        private int _drawnDurationUntilUnstable;

        /// <summary>
        /// Returns the cached value for the same object and entry time; otherwise draws a float
        /// between min and max and truncates it, so 17.8 becomes 17.
        /// </summary>
        private int GetDurationUntilUnstable(VoidJumpTravellingStable stable, int enteredAt, float min, float max)
        {
            // Compares by identity, so a different but equal state object still causes a new draw.
            if (!ReferenceEquals(_durationDrawnFor, stable) || _durationDrawnAt != enteredAt)
            {
                _durationDrawnFor = stable;
                _durationDrawnAt = enteredAt;
                _drawnDurationUntilUnstable = (int)UnityEngine.Random.Range(min, max);
            }
            return _drawnDurationUntilUnstable;
        }

        public void SetEnabled(bool state) {
            _enabled = state;
        }

        //Start checking when tunnel is Stable and duration before possibly going unstable.
        public void UpdateVoidTunnelStability(VoidJumpTravellingStable stable)
        {
            if(!PlayerControlledShip.Instance)
            {
                Debug.LogError("confirm exists");
                return;
            }
            // The random duration is drawn once per entry into the stable state and reused, so
            // repeated calls give the same text for the same elapsed time.
            var timeSpentInVoidTunnel = (float)(PlayerControlledShip.Instance.NetworkManager.ServerTime.TimeAsDouble - stable.enteredUnstableTime);
            // min and max are put in order so the draw works whichever of the two settings is
            // larger.
            float min = Math.Min(stable.scenarioEvent.waitDuration.waitDurationBeh.minWaitTimeSecond, stable.scenarioEvent.waitDuration.waitDurationBeh.randomWaitBufferSecond);
            float max = Math.Max(stable.scenarioEvent.waitDuration.waitDurationBeh.minWaitTimeSecond, stable.scenarioEvent.waitDuration.waitDurationBeh.randomWaitBufferSecond);
            // Example with a duration of 40: after 31 s (30 or more) the text shows 0, after 25 s
            // it shows 10, after 15 s it shows 20, and at 10 s or less no branch matches and the
            // label keeps its old text.
            int durationUntilUnstable = GetDurationUntilUnstable(stable, stable.enterTimestamp, min, max);

            if (stable.scenarioEvent.waitDuration.waitDurationBeh.minWaitTimeSecond == -1 && min == 0) // no wait time (needed to end)
            {
                UpdateVoidTunnelStability(0);
            }
            else if(timeSpentInVoidTunnel >= durationUntilUnstable * 0.75)
            {
                UpdateVoidTunnelStability(0);
            }
            else if (timeSpentInVoidTunnel > durationUntilUnstable * 0.50)
            {
                UpdateVoidTunnelStability(durationUntilUnstable * 1/4);
            }
            else if (timeSpentInVoidTunnel > durationUntilUnstable * 0.25)
            {
                UpdateVoidTunnelStability(durationUntilUnstable * 1/2);
            }
        }

        public void UpdateVoidTunnelStability(VoidJumpTravellingUnstable unstable)
        {
            if (PlayerControlledShip.Instance == null)
            {
                Debug.LogError("confirm exists");
                return;
            }
            var timeSpentInVoidTunnel = (float)(PlayerControlledShip.Instance.NetworkManager.ServerTime.TimeAsDouble - unstable.ChangedTimeAtStability);
            // Stays 0 when there is no earlier stable phase or its minimum is 0.
            int startingStability = 0;

            //Check if the player has already regained stability during his previous attempts and is back in that state, or if it is his first attempt.
            if (unstable.VoidJumpTravellingStable != null)
            {
                //Max seconds spent for reason of bad stability:
                float min = Math.Min(unstable.VoidJumpTravellingStable.scenarioEvent.waitDuration.waitDurationBeh.minWaitTimeSecond, unstable.VoidJumpTravellingStable.scenarioEvent.waitDuration.waitDurationBeh.randomWaitBufferSecond);
                if (min == 0)
                {
                    startingStability = 0;
                }
                else
                {
                    float max = Math.Max(unstable.VoidJumpTravellingStable.scenarioEvent.waitDuration.waitDurationBeh.minWaitTimeSecond, unstable.VoidJumpTravellingStable.scenarioEvent.waitDuration.waitDurationBeh.randomWaitBufferSecond);
                    // Keyed by the unstable state's entry timestamp, so each new unstable entry
                    // draws a new value.
                    int durationUntilUnstable = GetDurationUntilUnstable(unstable.VoidJumpTravellingStable, unstable.enterTimestamp, min, max);
                    if (timeSpentInVoidTunnel >= durationUntilUnstable * 0.75)
                    {
                        startingStability = 0;
                    }
                    else if (timeSpentInVoidTunnel > durationUntilUnstable * 0.50)
                    {
                        startingStability = durationUntilUnstable * 1 / 4;
                    }
                    else if (timeSpentInVoidTunnel > durationUntilUnstable * 0.25)
                    {
                        startingStability = durationUntilUnstable * 1 / 2;
                    }
				}
            }

            // Example with startingStability 20: at 3 s the text shows 5, at 8 s 10, at 12 s 15,
            // and at 20 s or more 0; when startingStability is 0, any time that is not negative
            // lands in the default case.
            switch (startingStability)
            {
                //Stable state reason.
                case int n when timeSpentInVoidTunnel < startingStability * 0.25:
                    UpdateVoidTunnelStability(startingStability * 1 / 4);
                    break;

                case int n when timeSpentInVoidTunnel < startingStability * 0.5:
                    UpdateVoidTunnelStability(startingStability * 1 / 2);
                    break;

                case int n when timeSpentInVoidTunnel < startingStability:
                    UpdateVoidTunnelStability(startingStability * 3/ 4);
                    break;

                //Unstable reason.
                default:
                    UpdateVoidTunnelStability(0);
                    break;
            }
        }

        public void UpdateVoidTunnelStability(int stabilityValue)
        {
            if (_tunnelStabilityValue == null)
            {
                Debug.LogError("confirm exists");
				return;
            }
            // For example, 20 renders as 20% with the number at size 52 and the sign at size 24.
            _tunnelStabilityValue.text = $"<size=52>{stabilityValue}</size>" + "<size=24>" + "%" + "</size>";
		}

        public bool IsDisabled()
		{
            return _enabled == false;
		}
	}
}
