/*
 * Holds one lifeform's survival tuning (damage and death rates from cold, heat, radiation and lack
 * of oxygen, oxygen stock and use, regeneration timing) together with its current health,
 * radiation and oxygen. Each value lives in a public field with a matching property over it, so
 * code may write either and both see the same number. Over Photon, the side whose sender is local
 * packs the values into a table keyed by property name, and every other side applies whatever keys
 * it finds. SetOwner links the lifeform the values belong to, and Clone makes a shallow copy for
 * another instance.
 */
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Objects.ItemAssist;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;



namespace SYSALIN.Ship.Object
{
    public class LifeformParameters : ILifeformParameters, IPunObservable, ICloneable
    {
        /// <summary>
        /// Current values that change in play, kept as public fields so other code can set them
        /// directly; Health, Irradiation and OxygenDeposit wrap them.
        /// </summary>
        public float health;
        public float irradiation;
        /// <summary>
        /// The lifeform these values describe; set only through SetOwner, never sent over the
        /// network, and shared, not copied, by Clone.
        /// </summary>
        public ILifeform owner;
        public float oxygenDeposit;
        /// <summary>
        /// The properties only read and write their backing fields, with no checks, so negative or
        /// out-of-range values pass through unchanged.
        /// </summary>
        public float DamageFromCold { get => damageFromCold; set => this.damageFromCold = value; } // Колличество урона за 1 сек.
        public float DamageFromHeat { get => damageFromHeat; set => this.damageFromHeat = value; } // Колличество урона за 1 сек.
        public float DamageFromIrradiation { get => damageFromIrradiation; set => this.damageFromIrradiation = value; } // Колличество урона за 1 сек.
        public float DamageFromOxygenDeprivation { get => damageFromOxygenDeprivation; set => this.damageFromOxygenDeprivation = value; }
        public float DeathToCold { get => deathToCold; set => this.deathToCold = value; } // Колличество смертей за 1 сек.
        public float DeathToHeat { get => deathToHeat; set => this.deathToHeat = value; } // Колличество смертей за 1 сек.
        public float DeathToSpace { get => deathToSpace; set => this.deathToSpace = value; } // Колличество смертей за 1 сек.
        public float Health { get => health; set => this.health = value; }
        public float HealthStartLevel { get => healthStartLevel; set => this.healthStartLevel = value; }
        public float Irradiation { get => irradiation; set => this.irradiation = value; }
        public float IrradiationAbsorption { get => irradiationAbsorption; set => this.irradiationAbsorption = value; }
        public float IrradiationMetabolism { get => irradiationMetabolism; set => this.irradiationMetabolism = value; }
        public float IrradiationSafetyLevel { get => irradiationSafetyLevel; set => this.irradiationSafetyLevel = value; }
        public float MinimumOxygenLevel { get => minimumOxygenLevel; set => minimumOxygenLevel = value; }
        public float OxygenConsumptionPerSecond { get => oxygenConsumptionPerSecond; set => this.oxygenConsumptionPerSecond = value; }
        public float OxygenDeposit { get => oxygenDeposit; set => this.oxygenDeposit = value; }
        public float OxygenDepositGainPerSecond { get => oxygenDepositGainPerSecond; set => oxygenDepositGainPerSecond = value; }
        public float OxygenMaxDeposit { get => oxygenMaxDeposit; set => oxygenMaxDeposit = value; }
        public float RegenerationDelay { get => regenerationDelay; set => regenerationDelay = value; }
        public float RegenerationTime { get => regenerationTime; set => regenerationTime = value; }
        public float StartingHitPoints { get => startingHitPoints; set => startingHitPoints = value; }

        /// <summary>
        /// Backing fields for the properties above; they are public, so a write to the field and a
        /// write through the property change the same value.
        /// </summary>
        public float damageFromCold;
        public float damageFromHeat;
        public float damageFromIrradiation;
        public float damageFromOxygenDeprivation;
        public float deathToCold;
        public float deathToHeat;
        public float deathToSpace;
        public float healthStartLevel;
        public float irradiationAbsorption;
        public float irradiationMetabolism;
        public float irradiationSafetyLevel;
        public float minimumOxygenLevel;
        public float oxygenConsumptionPerSecond;
        public float oxygenDepositGainPerSecond;
        public float oxygenMaxDeposit;
        public float regenerationDelay;
        public float regenerationTime;
        public float startingHitPoints;

        /// <summary>
        /// Photon calls this for each sync tick: the branch is chosen by whether the message's
        /// sender is the local client, so the local side writes and remote sides read.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (info.Sender.IsLocal)
            {
                if (stream.IsWriting)
                {
                    // Keys are the property names from nameof, so the writer and the reader below
                    // stay in step when a property is renamed on both ends; each value is boxed as
                    // a float.
                    var parametersDict = new Hashtable
                    {
                        {nameof(DamageFromCold), DamageFromCold },
                        {nameof(DamageFromHeat), DamageFromHeat },
                        {nameof(DamageFromIrradiation), DamageFromIrradiation },
                        {nameof(DamageFromOxygenDeprivation), DamageFromOxygenDeprivation },
                        {nameof(DeathToCold), DeathToCold },
                        {nameof(DeathToHeat), DeathToHeat },
                        {nameof(DeathToSpace), DeathToSpace },
                        {nameof(Health), Health },
                        {nameof(HealthStartLevel), HealthStartLevel },
                        {nameof(Irradiation), Irradiation },
                        {nameof(IrradiationAbsorption), IrradiationAbsorption },
                        {nameof(IrradiationMetabolism), IrradiationMetabolism },
                        {nameof(MinimumOxygenLevel), MinimumOxygenLevel },
                        {nameof(OxygenConsumptionPerSecond), OxygenConsumptionPerSecond },
                        {nameof(OxygenDeposit), OxygenDeposit },
                        {nameof(OxygenDepositGainPerSecond), OxygenDepositGainPerSecond },
                        {nameof(OxygenMaxDeposit), OxygenMaxDeposit },
                        {nameof(RegenerationDelay), RegenerationDelay },
                        {nameof(RegenerationTime), RegenerationTime },
                        {nameof(StartingHitPoints), StartingHitPoints },
                    };
                    // The whole table goes as one stream item, so the reading side takes it with a
                    // single ReceiveNext call.
                    stream.SendNext(parametersDict);
                }
            }
            else
            {
                if (stream.IsReading)
                {
                    // Reads the one item the writer sent; the cast expects the table type used on
                    // the writing side.
                    var serializedData = (Hashtable)stream.ReceiveNext();
                    // A null item leaves every value as it was.
                    if (serializedData is null) return;
                    // Each key is checked on its own, so a table that lacks some names updates
                    // only the values it carries; for example a table holding just Health and
                    // OxygenDeposit changes those two and nothing else.
                    if (serializedData.ContainsKey(nameof(DamageFromCold)))
                        DamageFromCold = (float)serializedData[nameof(DamageFromCold)];
                    if (serializedData.ContainsKey(nameof(DamageFromHeat)))
                        DamageFromHeat = (float)serializedData[nameof(DamageFromHeat)];
                    if (serializedData.ContainsKey(nameof(DamageFromIrradiation)))
                        DamageFromIrradiation = (float)serializedData[nameof(DamageFromIrradiation)];
                    if (serializedData.ContainsKey(nameof(DamageFromOxygenDeprivation)))
                        DamageFromOxygenDeprivation = (float)serializedData[nameof(DamageFromOxygenDeprivation)];
                    if (serializedData.ContainsKey(nameof(DeathToCold)))
                        DeathToCold = (float)serializedData[nameof(DeathToCold)];
                    if (serializedData.ContainsKey(nameof(DeathToHeat)))
                        DeathToHeat = (float)serializedData[nameof(DeathToHeat)];
                    if (serializedData.ContainsKey(nameof(DeathToSpace)))
                        DeathToSpace = (float)serializedData[nameof(DeathToSpace)];
                    // Health is set as sent, with no clamping against HealthStartLevel or
                    // StartingHitPoints.
                    if (serializedData.ContainsKey(nameof(Health)))
                        Health = (float)serializedData[nameof(Health)];
                    if (serializedData.ContainsKey(nameof(HealthStartLevel)))
                        HealthStartLevel = (float)serializedData[nameof(HealthStartLevel)];
                    if (serializedData.ContainsKey(nameof(Irradiation)))
                        Irradiation = (float)serializedData[nameof(Irradiation)];
                    if (serializedData.ContainsKey(nameof(IrradiationAbsorption)))
                        IrradiationAbsorption = (float)serializedData[nameof(IrradiationAbsorption)];
                    if (serializedData.ContainsKey(nameof(IrradiationMetabolism)))
                        IrradiationMetabolism = (float)serializedData[nameof(IrradiationMetabolism)];
                    if (serializedData.ContainsKey(nameof(MinimumOxygenLevel)))
                        MinimumOxygenLevel = (float)serializedData[nameof(MinimumOxygenLevel)];
                    if (serializedData.ContainsKey(nameof(OxygenConsumptionPerSecond)))
                        OxygenConsumptionPerSecond = (float)serializedData[nameof(OxygenConsumptionPerSecond)];
                    if (serializedData.ContainsKey(nameof(OxygenDeposit)))
                        OxygenDeposit = (float)serializedData[nameof(OxygenDeposit)];
                    if (serializedData.ContainsKey(nameof(OxygenDepositGainPerSecond)))
                        OxygenDepositGainPerSecond = (float)serializedData[nameof(OxygenDepositGainPerSecond)];
                    if (serializedData.ContainsKey(nameof(OxygenMaxDeposit)))
                        OxygenMaxDeposit = (float)serializedData[nameof(OxygenMaxDeposit)];
                    if (serializedData.ContainsKey(nameof(RegenerationDelay)))
                        RegenerationDelay = (float)serializedData[nameof(RegenerationDelay)];
                    if (serializedData.ContainsKey(nameof(RegenerationTime)))
                        RegenerationTime = (float)serializedData[nameof(RegenerationTime)];
                    if (serializedData.ContainsKey(nameof(StartingHitPoints)))
                        StartingHitPoints = (float)serializedData[nameof(StartingHitPoints)];
                }
            }
        }

        /// <summary>
        /// Only stores the reference; nothing else in this class reads owner.
        /// </summary>
        public void SetOwner(ILifeform lifeform)
        {
            owner = lifeform;
        }

        /// <summary>
        /// MemberwiseClone copies every float field by value, so changing health on the copy leaves
        /// the source untouched, while owner still points to the same lifeform in both.
        /// </summary>
        public object Clone()
        {
            return (LifeformParameters)MemberwiseClone();
        }
    }
}
