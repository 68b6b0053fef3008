using SYSALIN.Client.Modules;
using SYSALIN.Debugging;
using SYSALIN.Space;
using SYSALIN.Ship.Gravity;
using UnityEngine;
using SYSALIN.Navigation;
using Photon.Pun;
using SYSALIN.Client.Systems;
using SYSALIN.Hitpoints;
using static SYSALIN.GameInfrastructureController;
using Photon.Realtime;
using SYSALIN.ShipSystems.Thrusters;
using SYSALIN.Objects.Spacecraft;
using SYSALIN.Objects.Spacecraft.Travis;
using SYSALIN.Ship.Systems;
using SYSALIN.Ship.Damage;

namespace SYSALIN.Client
{
    /// <summary>
    /// Singleton component; its Awake below replaces the inherited one.
    /// </summary>
    public class EVAInterceptController : ToolClasses.Singleton<EVAInterceptController>, IPunObservable
    {
        public InterceptEVAModule interceptEVAModule;

        public override void Awake()
        {
            // Spawns one copy of the module prefab 300 units ahead along this object's forward
            // axis, using identity rotation rather than this object's rotation.
            Instantiate(interceptEVAModule.gameObject, this.transform.position + this.transform.forward * 300, Quaternion.identity);
        }

        public void Update()
        {

        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            
        }
    }

}
