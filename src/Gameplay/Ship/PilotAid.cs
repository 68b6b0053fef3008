/*
 * Mirrors the game's cruising-mode status onto the ship engine. Start subscribes to the client
 * model event bus, the handler records whether the status is anything but INACTIVE, and
 * FixedUpdate copies that flag to Engine.CruiseControlActive each physics step. Enabling or
 * disabling clears the engine flag, though while enabled the next FixedUpdate writes it again.
 */
using SYSALIN.Space;
using SYSALIN.Ship.Status;
using Gameplay.SpacePlatforms;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using Cinemachine;
using SYSALIN.Ship.Hull;

namespace Gameplay.Ship
{
    public class PilotAid : MonoBehaviour, IStatCollectionHolder, ITaggable
    {
        public ShipEngine Engine;
        public MovingSpacePlatform Ship;
        public StatTagCollection stats;
        public ModifiableFloat PilotAidLevel;
        public float RotMarginSpeed;
        public float TranslateMargin;
        public bool cruiseControlActive;
      
        [SerializeField] public CsTag[] csTags;
        
        public Transform HolderTransform => transform;

        public StatTagCollection Stats => stats;

        public CsTag[] CsTags => csTags;

        public void Awake()
        {
            // An empty array keeps CsTags from returning null.
            if (csTags == null)
            {
                csTags = new CsTag[] { };
            }

            // Falls back to the first ShipEngine under Ship, so Ship must be assigned whenever
            // Engine is left empty.
            if(Engine==null)
                Engine = Ship.GetComponentInChildren<ShipEngine>();
        }

        // Start is called before the first frame update
        public void Start()
        {
            // With no current game, bus or event, nothing is subscribed, and OnDestroy skips the
            // unsubscribe the same way.
            SYSALIN.Game.ClientGame.Current?.ModelEventBus?.OnCruisingModeStatusChanged?.Subscribe(OnCruiseControlStatusChanged);
        }

        public void OnDestroy()
        {
            SYSALIN.Game.ClientGame.Current?.ModelEventBus?.OnCruisingModeStatusChanged?.Unsubscribe(OnCruiseControlStatusChanged);
        }

        public void OnEnable()
        {
            Engine.CruiseControlActive = false;
        }

        public void OnDisable()
        {
            Engine.CruiseControlActive = false;
        }

        public void OnCruiseControlStatusChanged(PlayerControlledShip playerShip, CruisingModeStatus cruiseControlStatus)
        {
            // Any status other than INACTIVE counts as active; the ship argument does not enter
            // the result.
            cruiseControlActive = cruiseControlStatus != CruisingModeStatus.INACTIVE;
        }

        public void FixedUpdate()
        {
            if (cruiseControlActive)
            {
                Engine.CruiseControlActive = true;
            }
            else
            {
                Engine.CruiseControlActive = false;
            }
        }
    }
}
