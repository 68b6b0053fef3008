/*
 * Binds OnChange to a shared byte switch, reached through a member reference, when Start runs. The
 * diode array and the two toggle flags are inspector settings kept alongside.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Views;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SYSALIN.Ship.Modules
{
    public class LifeSupportSwitchDiodes : MonoBehaviour
    {
        public MemberReference<ChangeResponsiveByte> ChangeResponsive;
        [SerializeField] public Diode[] Diodes;
        [SerializeField] public bool togglePower;
        [SerializeField] public bool togglePositive;

        public void Start()
        {
            ChangeResponsive.Value.Bind(OnChange);
        }

        public void OnChange(byte value)
        {
        }
    }
}
