/*
 * Holds a warning group with its irradiation threshold, a string event for irradiation value
 * changes, the last recorded reading and a flag that turns the warning off.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client;
using SYSALIN.Client.Utils;
using SYSALIN.Game;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace VFX.PlayerHealth
{
    public class GeigerWarningEffect : MonoBehaviour
    {
        [SerializeField]
        public GameObject warnGroup;

        [SerializeField]
        public float warningThreshold;

        public StringEvent OnIrradiationValueChanged;

        public readonly string warnLabel;

        public float debugLastRad;

        public bool isWarningDisabled;
    }
}
