/*
 * Power system that boots itself: while off, each power check adds PowerPuls to PowerNeededToBoot
 * and switches to status 1 once the total reaches AutoOnPower. Power below AutoOffPower turns it
 * off; while on, status follows the warning value.
 */
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.Power
{
    public class SelfTogglePowerSystem : PowerSystem
    {
        public ModifiableInt PowerNeededToBoot;

        public override void Start()
        {
            base.Start();

            // The boot counter starts from zero after base Start.
            PowerNeededToBoot.Value = 0;
        }

        public override void CheckPowerState()
        {
            if (Power.ValueLessThan(AutoOffPower))
            {
                if (PowerStatus != 0)
                {
                    PhotonNetwork.Instantiate(powerSystemAudio.TransitionPath, transform.position, Quaternion.identity).transform.parent = transform;
                    AudioUtility.PlayRandomSoundByArray(powerSystemAudio.SystemPowerOff, powerSystemAudio.Source);
                }

                PowerStatus = 0;
            }
            else
            {
                if(PowerStatus == 0)
                {
                    // Example: PowerPuls 5 and AutoOnPower 20 reach 20 on the fourth check while
                    // off; the counter resets and status becomes 1. Falling below AutoOffPower
                    // does not reset the counter, so partial progress carries over.
                    PowerNeededToBoot.Value += PowerPuls.Value;

                    if(PowerNeededToBoot.Value >= AutoOnPower.RoundedValue)
                    {
                        PowerNeededToBoot.Value = 0;

                        PhotonNetwork.Instantiate(powerSystemAudio.TransitionPath, transform.position, Quaternion.identity).transform.parent = transform;
                        AudioUtility.PlayRandomSoundByArray(powerSystemAudio.SystemPowerOff, powerSystemAudio.Source);

                        PowerStatus = 1;
                    }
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
        }

        public override string ToString()
        {
            return displayName;
        }
    }
}
