using SYSALIN.Space;
using Gameplay;
using Gameplay.Damage;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using Photon.Pun;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class AimForShipSpaceCraftController : NpcController<SpaceCraft>
    {
        public Vector3 _heading;
        public SpaceCraft _targetSpaceCraft;

        [SerializeField] public float distanceToDamageTarget = 3;
        [SerializeField] public float targetCollisionDamage = 20f;
        [SerializeField] public float speed = 40;
        [SerializeField] public DamageType DamageType;

        public override void Start()
        {
            _targetSpaceCraft = PlayerControlledShip.LocalPlayerShip.GetComponent<SpaceCraft>();
            _heading = _targetSpaceCraft.Root.position - Root.position;
        }

        public override void Awake()
        {
            _targetSpaceCraft = PlayerControlledShip.LocalPlayerShip.GetComponent<SpaceCraft>();
        }

        public void FixedUpdate()
        {
            Root.forward = _heading;
            SpaceObject.Velocity = Root.forward * speed;

            SpaceObject.Velocity = Root.forward * speed * 0.05f * sceneRouteRunnerFixedTimestep;

            TryCollide();
        }

        public void TryCollide()
        {
            if (Root.Distance(_targetSpaceCraft.Root) <= distanceToDamageTarget)
            {
                var damageAmount = DamageUtility.CalculateDamageWithTimeScale(targetCollisionDamage, Time.fixedDeltaTime);
                _targetSpaceCraft.Hull.ApplyHitDamage(damageAmount, OrbitObject, DamageType);

                if (this is IControlSync syncController)
                {
                    syncController.SendControlEvent("TryDestroy", PhotonNetwork.LocalPlayer);
                }

                Destroy(gameObject);
                return;
            }

            SpaceObject.Velocity = Root.forward * speed * 0.05f * sceneRouteRunnerFixedTimestep;
        }

        public void OnDrawGizmos()
        {
#if UNITY_EDITOR
            var textPosition = Root.position + Vector3.up;
            var velocity = SpaceObject.Velocity;
            var style = new GUIStyle();
            style.normal.textColor = ((Color)stellar.Channel.MMO);

            var velocityText = $"{ NetExtras.RoundMag2Nearest(velocity.magnitude)}";

            var toRender = $"{Controller.transform.GetPath()} - Velocity: {velocityText}";

            Handles.Label(textPosition, toRender, style);

            if (Controller.SpaceObject.IsClientControlled)
            {
                Gizmos.color = ((Color)cerulean.Channel.MMO);
                Gizmos.DrawSphere(Root.position, 0.01f * 25);
            }
#endif
        }
    }
}
