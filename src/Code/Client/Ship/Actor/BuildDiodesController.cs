/*
 * Exposes a Diode assigned in the inspector through a read-only property, so other code reaches
 * the diode through this component.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Ship.Hull;
using ResourceAssets;
using UnityEngine;

namespace Code.Client.Ship.Actor
{
    public partial class BuildDiodesController : MonoBehaviour
    {
        [SerializeField] public Diode diode;

        public Diode Diode => diode;

        public void SetBuildState(global::SYSALIN.Ship.Hull.BuildState buildState)
        {
        }
    }
}
