/*
 * Simulates breakers that heat while on, trip when too hot, then cool and switch back on, and
 * grades the heat and overload as hazards. Each physics step FixedUpdate heats on breakers by
 * their power, drains system Power by their temperature and cools tripped ones. It then sums all
 * temperatures, forces an extra trip at a randomly drawn threshold, walks the overload count at
 * random and moves the hazard grade with hysteresis. Random values come from RandomHelper keyed by
 * the platform id and a counter that every draw advances, and breaker turn-on requests go to the
 * master client by RPC.
 */
using SYSALIN.Ship.Status;
using Code.Utilities.Attributes;
using Gameplay.Utilities;
using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.Power
{
    public partial class ProtectedPowerSystem : PowerSystem, IModifierSource, IOnPhotonViewOwnerChange
    {
        /// <summary>
        /// Fractions of the summed breaker temperature at which FixedUpdate raises the grade to
        /// warning (1) and critical (2); dropping below the same value lowers it again.
        /// </summary>
        public const float TEMPERATURE_THRESHOLD_WARNING = 0.33f;
        public const float TEMPERATURE_THRESHOLD_CRITICAL = 0.66f;

        [SerializeField]
        public PowerBreakerConfig PowerBreakerConfig;
        public UnityEvent OnSystemForcedShutdown;
        public UnityEvent OnBreakerFlipDown;
        public ModifiableFloat BreakerTemperatureShiftSpeed;

        public bool initBreakSet = false;
        /// <summary>
        /// Summed temperature at which FixedUpdate forces a trip; redrawn on each forced trip and
        /// whenever a breaker finishes cooling.
        /// </summary>
        public float NextBreakTemperature;
        /// <summary>
        /// Counts forced trips and stops at 255 instead of wrapping to 0.
        /// </summary>
        public byte totalBreakerActivations = 0;
        [NonSerialized]
        public byte PowerTemperatureStatus = 0;

        public List<PowerBreaker> Breakers = new List<PowerBreaker>();

        public int RandomizationSeed => Mathf.FloorToInt(MovingPlatform.Id);

        /// <summary>
        /// Overload value whose modifier is currently on Power, kept so UpdateOverloadStatMods can
        /// remove that same modifier before adding the next.
        /// </summary>
        public int lastPowerOverloadAmount;
        /// <summary>
        /// Random-walk counter moved each physics step while overload is allowed and reset when it
        /// is not; UpdateOverloadStatMods also overwrites it.
        /// </summary>
        public int overloadAmount;

        /// <summary>
        /// The overload level, as hazards are graded by it.
        /// </summary>
        public override int OverloadVal => overloadAmount;
        public float currentTemperature;

        /// <summary>
        /// True if any breaker that is on lists this system's PowerType in its Powers; with no
        /// breakers, or none on, it is false.
        /// </summary>
        public override bool AllowsOverload
        {
            get
            {
                foreach (PowerBreaker breaker in Breakers)
                {
                    if (!breaker.isOn) continue;

                    if (breaker.Powers.Contains(PowerType)) return true;
                }

                return false;
            }
        }

        public override void Awake()
        {
            base.Awake();

            MovingPlatform.RegisterModifierSource(this);
            foreach (PowerBreaker breaker in Breakers)
            {
                // Each breaker asks RequestBreakerStatusChange before a toggle, so player
                // switching follows the breaker rules and goes through the master client.
                breaker.PowerBreakerStatusChangeRequest = RequestBreakerStatusChange;
            }
        }

        /// <summary>
        /// Each call advances randomIndex and maps the drawn value through the config's
        /// TemperatureRange curve.
        /// </summary>
        public float GenerateNextBreakTemperature()
        {
            float randFloat = RandomHelper.GetRandomFloat(MovingPlatform.Id, (uint)randomIndex++);
            return PowerBreakerConfig.TemperatureRange.Evaluate(randFloat);
        }

        public void SetPowerTemperatureState(byte newStatus)
        {
            if (PowerTemperatureStatus == newStatus) return;

            PowerTemperatureStatus = newStatus;

            // Each case leaves only its own PowerOverLoad level set; a value above 2 is stored but
            // touches no hazard.
            switch (newStatus)
            {
                case 0:
                    MovingPlatform.RemoveHazardCondition(new HazardCondition(HazardType.PowerOverLoad, 1));
                    MovingPlatform.RemoveHazardCondition(new HazardCondition(HazardType.PowerOverLoad, 2));
                    break;
                case 1:
                    MovingPlatform.SetHazardCondition(new HazardCondition(HazardType.PowerOverLoad, 1));
                    MovingPlatform.RemoveHazardCondition(new HazardCondition(HazardType.PowerOverLoad, 2));
                    break;
                case 2:
                    MovingPlatform.RemoveHazardCondition(new HazardCondition(HazardType.PowerOverLoad, 1));
                    MovingPlatform.SetHazardCondition(new HazardCondition(HazardType.PowerOverLoad, 2));
                    break;
            }
        }

        public void FixedUpdate()
        {
            float shrinkRate;
            bool canGenerateNewBreakTemp = false;

            // Heat per second per unit of breaker power. Example: BreakTime 10 and a status
            // multiplier of 1 give 0.11, so a breaker at power 1 passes 1 after about 9.1 seconds,
            // before any overtime extra.
            shrinkRate = 1.1f / (PowerBreakerConfig.BreakTime * PowerBreakerOverTimeStatusMultipliers[BreakerOverTimeStatus]);

            foreach (PowerBreaker breaker in Breakers)
            {
                // A tripped breaker cools by the restore rate per second; at 0 it clamps, stops
                // cooling, switches back on if off, and lets a new threshold be drawn after the
                // loop.
                if (breaker.Cooling)
                {
                    breaker.Temperature -= Time.fixedDeltaTime * supportMods.PowerCapacityRestoreRate.Value;

                    if (breaker.Temperature <= 0)
                    {
                        breaker.Temperature = 0;

                        if (breaker.Cooling)
                        {
                            breaker.Cooling = false;

                            canGenerateNewBreakTemp = true;

                            if (!breaker.isOn)
                            {
                                breaker.isOn = true;

                                breaker.TurnOn();
                            }
                        }
                    }
                }
                else
                {
                    if (breaker.isOn)
                    {
                        float incrementValue = Time.fixedDeltaTime * breaker.Power.Value * shrinkRate;
                        breaker.Temperature += incrementValue;

                        // Drain grows with temperature: temperature 0.5, shift speed 2 and
                        // increment 0.1 take 0.025 from Power this step; a result of zero or less
                        // drains nothing.
                        float dividedVal =
                            (breaker.Temperature / BreakerTemperatureShiftSpeed.Value) * breaker.CoolingIncrement;

                        if (dividedVal > 0)
                        {
                            Power.Value -= dividedVal;
                        }

                        // BreakerOverTime here still holds the value computed after the previous
                        // step's loop.
                        if (AllowsOverload && BreakerOverTime > 0)
                        {
                            breaker.Temperature += Time.fixedDeltaTime * BreakerOverTime;
                        }

                        // Above 1 the breaker trips: off, cooling from exactly 1, listeners
                        // notified. Only the master client sends NotifyForcedShutDown to all
                        // clients, so the shutdown RPC comes from its own trip alone.
                        if(breaker.Temperature > 1)
                        {
                            breaker.isOn = false;

                            breaker.Cooling = true;
                            breaker.TurnOff();
                            breaker.Temperature = 1;
                            OnBreakerFlipDown?.Invoke();
                            FindObjectOfType<SYSALIN.Network.ModelEventBus>()?.OnPowerBreakerFlipped?.Publish();
                            if (PhotonNetwork.IsMasterClient)
                            {
                                photonView.RPC(nameof(NotifyForcedShutDown), RpcTarget.All);
                            }
                        }
                    }
                }
            }

            // Extra heat for the next step, e.g. 3 on breakers and a penalty of 0.01 add 0.03 per
            // second to each on breaker.
            BreakerOverTime = GetActiveBreakers() * PowerBreakerConfig.BreakerTimePenalty;

            currentTemperature = TotalTemp();

            // In a step where a breaker finished cooling, a new threshold is drawn and no forced
            // trip is checked.
            if (canGenerateNewBreakTemp)
            {
                NextBreakTemperature = GenerateNextBreakTemperature();
            }
            else if (currentTemperature >= NextBreakTemperature)
            {
                BreakNextBreaker();
            }

            if (AllowsOverload)
            {
                // Converts the overload into a value between 0 and 1 representing the chance of this happening
                int overLoad = Mathf.Max(0, GetActiveBreakers() - supportMods.MinOverloadVal.RoundedValue);
                float overloadNormalized = overLoad * (overLoad * 0.01f);
                // Evaluates to 174; when growth fails, a second byte under 174 lowers
                // overloadAmount by one but never below 0, and otherwise it stays.
                const byte twoThirdsChance = (byte)(byte.MaxValue * 0.683f);

                if (byte.MaxValue * overloadNormalized > RandomHelper.GetRandomByte(MovingPlatform.Id, (uint)randomIndex++))
                {
                    overloadAmount++;
                }
                else if (twoThirdsChance > RandomHelper.GetRandomByte(MovingPlatform.Id, (uint)randomIndex++))
                {
                    overloadAmount--;

                    if (overloadAmount < 0) overloadAmount = 0;
                }
            }
            else
            {
                // UpdateOverloadStatMods(0) swaps any applied overload modifier for the
                // zero-overload one and sets overloadAmount to MinOverloadValLogic's value at 0.
                overloadAmount = 0;
                UpdateOverloadStatMods(0);
            }

            // The chain moves at most one grade per step: from 0 at temperature 0.7 the grade
            // reaches 1 this step and 2 the next.
            if (PowerTemperatureStatus < 1 && currentTemperature >= TEMPERATURE_THRESHOLD_WARNING)
            {
                SetPowerTemperatureState(1);
            }
            else if (PowerTemperatureStatus < 2 && currentTemperature >= TEMPERATURE_THRESHOLD_CRITICAL)
            {
                SetPowerTemperatureState(2);
            }
            else if(PowerTemperatureStatus == 2 && currentTemperature < TEMPERATURE_THRESHOLD_CRITICAL)
            {
                SetPowerTemperatureState(1);
            }
            else if (PowerTemperatureStatus == 1 && currentTemperature < TEMPERATURE_THRESHOLD_WARNING)
            {
                SetPowerTemperatureState(0);
            }
        }

        public void OnEnable()
        {
            base.OnEnable();

            PhotonNetwork.AddCallbackTarget(this);
        }

        public void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        /// <summary>
        /// Returns whether the breaker may apply the toggle itself. Turning off needs only
        /// AllowBreakerChange; turning on is refused when every breaker is on. The master client
        /// sends RequestBreakTurnOn to all clients and allows the change; any other client asks the
        /// master client and refuses locally. The index goes as a byte, covering positions 0 to
        /// 255.
        /// </summary>
        public bool RequestBreakerStatusChange(PowerBreaker breaker, bool oldVal, bool newVal)
        {
            if (!PowerBreakerConfig.AllowBreakerChange) return false;

            if (!newVal) return true;

            if (GetActiveBreakers() == Breakers.Count) return false;

            if (PhotonNetwork.IsMasterClient)
            {
                Debug.Log($"[Master] Turning {breaker.name} breaker on");
                photonView.RPC("RequestBreakTurnOn", RpcTarget.All, (byte)Breakers.IndexOf(breaker));
                return true;
            }

            Debug.Log($"Requesting that {breaker.name} breaker be turned on");
            photonView.RPC("RequestBreakTurnOn", RpcTarget.MasterClient, (byte)Breakers.IndexOf(breaker));
            return false;
        }

        [PunRPC]
        public void RequestBreakTurnOn(byte breakerIndex)
        {
            // Checked again on receipt: an index past the list or all breakers already on makes
            // this a no-op.
            if (breakerIndex >= Breakers.Count) return;

            PowerBreaker breaker = Breakers[breakerIndex];

            if (GetActiveBreakers() == Breakers.Count) return;

            Debug.Log($"Change {breaker.name} to true.");

            breaker.DirtyToggle();
            breaker.isOn = true;
            breaker.TurnOn();
        }

        /// <summary>
        /// Runs when the summed temperature reaches NextBreakTemperature; the threshold is redrawn
        /// and the activation counted before any breaker is chosen.
        /// </summary>
        public void BreakNextBreaker()
        {
            NextBreakTemperature = GenerateNextBreakTemperature();

            totalBreakerActivations = (byte)Mathf.Min(totalBreakerActivations + 1, byte.MaxValue);

            List<int> turnonIndexes = new List<int>();

            for (int i = 0; i < Breakers.Count; i++)
            {
                if (Breakers[i].isOn) turnonIndexes.Add(i);
            }

            // With no breaker on nothing trips, but the threshold and counter have already
            // changed.
            if (turnonIndexes.Count < 1) return;

            // Picks among on breakers in list order: at weightIndex 0 the bound is 0, so any byte
            // above 0 stops at the first on breaker; only a 0 byte moves on to the next bound.
            // With one on breaker the loop does not run.
            int randWeight = turnonIndexes.Count - 1;
            int weightIndex;

            for (weightIndex = 0; weightIndex < randWeight; weightIndex++)
            {
                if (RandomHelper.GetRandomByte(MovingPlatform.Id, (uint)randomIndex++) > byte.MaxValue * (weightIndex * (1f / randWeight))) break;
            }

            PowerBreaker breakerToMark = Breakers[turnonIndexes[weightIndex]];
            breakerToMark.Temperature = 1f;
            
            if (breakerToMark.Temperature < 1) return;

            // The chosen breaker trips like a heat trip but raises no flip event and sends no RPC;
            // BreakerOverTime is recomputed at once for the lower count.
            breakerToMark.Cooling = true;
            breakerToMark.isOn = false;
            breakerToMark.TurnOff();
            
            BreakerOverTime = GetActiveBreakers() * PowerBreakerConfig.BreakerTimePenalty;
        }

        [PunRPC]
        public void NotifyForcedShutDown()
        {
            OnSystemForcedShutdown.Invoke();

            AudioUtility.PlayRandomSoundByArray(powerSystemAudio.SystemPowerOff, powerSystemAudio.Source);
        }

        public int GetActiveBreakers()
        {
            int totalTotalTurnedOn = 0;

            foreach (PowerBreaker breaker in Breakers)
            {
                if (breaker.isOn) totalTotalTurnedOn++;
            }

            return totalTotalTurnedOn;
        }

        public int GetInactiveBreakers()
        {
            int totalTotalTurnedOn = 0;

            foreach (PowerBreaker breaker in Breakers)
            {
                if (!breaker.isOn) totalTotalTurnedOn++;
            }

            return totalTotalTurnedOn;
        }

        /// <summary>
        /// Updates Power's overload modifiers for the amount, clamped to at least 0. The first
        /// positive value after none adds a MinOverloadValLogic and a MinOverloadVal modifier; a
        /// later different value swaps only the MinOverloadValLogic one for the new amount. In
        /// every branch overloadAmount ends as MinOverloadValLogic's integer value.
        /// </summary>
        public void UpdateOverloadStatMods(int overload)
        {
            overload = Mathf.Max(0, overload);

            int overloadVal = (int)MinOverloadValLogic.Evaluate(overload);

            if (lastPowerOverloadAmount == 0 && overload > 0)
            {
                Power.AddModifier(overloadVal);
                Power.AddModifier((int)MinOverloadVal.Evaluate(overload));

                lastPowerOverloadAmount = overload;
            }
            else if (lastPowerOverloadAmount != overload)
            {
                Power.RemoveModifier((int)MinOverloadValLogic.Evaluate(lastPowerOverloadAmount));

                Power.AddModifier((int)MinOverloadValLogic.Evaluate(overload));

                lastPowerOverloadAmount = overload;
            }

            overloadAmount = overloadVal;
        }

        /// <summary>
        /// First matching rule wins: upkeep below AutoOnPower gives 1, power below AutoOffPower
        /// gives 0, below the warning value 1, otherwise 2. A networked transition effect and a
        /// power-off sound play on entering 1 from 0 by the first rule and on falling to 0.
        /// </summary>
        public override void CheckPowerState()
        {
            if (supportMods.Upkeep.RoundedValue < AutoOnPower.RoundedValue)
            {
                if (PowerStatus == 0)
                {
                    PhotonNetwork.Instantiate(powerSystemAudio.TransitionPath, transform.position, Quaternion.identity).transform.parent = transform;
                    AudioUtility.PlayRandomSoundByArray(powerSystemAudio.SystemPowerOff, powerSystemAudio.Source);
                }

                PowerStatus = 1;
            }
            else if (Power.ValueLessThan(AutoOffPower))
            {
                if (PowerStatus != 0)
                {
                    PhotonNetwork.Instantiate(powerSystemAudio.TransitionPath, transform.position, Quaternion.identity).transform.parent = transform;
                    AudioUtility.PlayRandomSoundByArray(powerSystemAudio.SystemPowerOff, powerSystemAudio.Source);
                }

                PowerStatus = 0;

                TotalTemp();
            }
            else if (Power.ValueLessThan(PowerWarningValue))
            {
                PowerStatus = 1;
            }
            else
            {
                PowerStatus = 2;
            }
        }

        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);

            // Only the writer adds fields after the base data: the MinOverloadValLogic modifier
            // count as a byte, with 255 when there are none, then average stress clamped at 0 and
            // scaled to a byte, so 0.5 goes out as 127.
            if (!stream.IsWriting) return;

            if (MinOverloadValLogic.CurrentModifierCount > 0)
            {
                stream.SendNext((byte)MinOverloadValLogic.CurrentModifierCount);
            }
            else
            {
                stream.SendNext(byte.MaxValue);
            }

            stream.SendNext((byte)(Mathf.Max(0, MovingPlatform.AverageStress) * byte.MaxValue));
        }

        /// <summary>
        /// powerWanted does not enter the result; it is true whenever upkeep is below Power's
        /// current cap.
        /// </summary>
        public override bool HasEnoughPower(int powerWanted)
        {
            return supportMods.Upkeep.RoundedValue < Power.CurrentCap;
        }

        /// <summary>
        /// UpdateEveryCycle 0 gives update frequency 1 everywhere; 1 gives 1 for this view's owner
        /// and 3 for others; other values leave it unchanged.
        /// </summary>
        public void OnOwnerChange(Player newOwner, Player previousOwner)
        {
            bool isMine = photonView.AmOwner;

            if (PowerBreakerConfig.UpdateEveryCycle == 0)
            {
                PowerBreakerConfig.UpdateFrequency = 1;
            }
            else if (PowerBreakerConfig.UpdateEveryCycle == 1)
            {
                if (isMine)
                {
                    PowerBreakerConfig.UpdateFrequency = 1;
                }
                else
                {
                    PowerBreakerConfig.UpdateFrequency = 3;
                }
            }
        }
    }
}
