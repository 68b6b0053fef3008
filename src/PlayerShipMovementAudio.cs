/*
 * Turns helm input on the player's ship into FMOD parameters on the helm emitter. Each frame
 * Update reduces the vertical, strafe and rotation axes to targets of -1, 0 or 1 and maps them
 * onto 0..1. It blends each target with the speed stored on the ShipEngine and writes the blended
 * speed plus a -1/0/1 direction parameter per axis. The blended speed is then stored back on the
 * engine for the next frame. SetHelmAudio and SetEngineAudio supply the emitters and look up the
 * helm and engine, and Update does nothing until the helm is set.
 */
using SYSALIN.Ship.Modules;
using FMODUnity;
using Gameplay;
using Gameplay.Ship;
using UnityEngine;
using Gameplay.SpacePlatforms;
using SYSALIN.Game.Player;
using SYSALIN.Game;

public class PlayerShipMovementAudio : MonoBehaviour
{
    [SerializeField]
    public StudioEventEmitter engineMoveAudio;
    [SerializeField]
    public StudioEventEmitter helmMoveAudio;

    /// <summary>
    /// FMOD parameter names written on helmMoveAudio: the SPEED ones receive a 0..1 value, the
    /// INCREASE ones receive -1, 0 or 1.
    /// </summary>
    public const string HELM_HORIZONTAL_SPEED   = "HelmHorizontalSpeed";
    public const string HELM_VERTICAL_SPEED     = "HelmVerticalSpeed";
    public const string HELM_TURN_SPEED         = "HelmTurnSpeed";
    public const string HELM_HORIZONTAL_INCREASE  = "HelmHorizontalIncrease";
    public const string HELM_VERTICAL_INCREASE    = "HelmVerticalIncrease";
    public const string HELM_TURN_INCREASE        = "HelmTurnINcrease";

    public MovingSpacePlatform platform;
    public ShipEngine engine;
    public Helm helm;

    public VoidDriveModule _driveModule;

    public void Start()
    {
        // Looks for a ShipEngine above the local player in the hierarchy; the result only gates
        // the platform lookup and is not kept.
        ShipEngine localShipEngine = LocalPlayer.Instance?.GameObject?.GetComponentInParent<ShipEngine>();

        if (localShipEngine != null)
        {

            if (LocalPlayer.Instance.SimulationPlatform != null)
            {

                // TryGetComponent leaves movingPlatform null when the simulation platform has no
                // MovingSpacePlatform, so platform becomes null in that case.
                LocalPlayer.Instance.SimulationPlatform.TryGetComponent(out MovingSpacePlatform movingPlatform);
                platform = movingPlatform;
            }
        }
    }

    public void Update()
    {
        if(helm != null)
        {
            float destVertical;
            float destHorizontal;
            float destTurn;

            // Any axis value beyond plus or minus 1e-9 counts as full input, so the analog amount
            // is dropped: 0.3 and 1 both give 1.
            if(helm.Vertical.Axis.y > 0.000000001f)
            {
                destVertical = 1f;
            }
            else if(helm.Vertical.Axis.y < -0.000000001f)
            {
                destVertical = -1f;
            }
            else
            {
                destVertical = 0f;
            }

            if (helm.Strafe.Axis.x > 0.000000001f)
            {
                destHorizontal = 1f;
            }
            else if (helm.Strafe.Axis.x < -0.000000001f)
            {
                destHorizontal = -1f;
            }
            else
            {
                destHorizontal = 0f;
            }

            if (helm.Rotation.Axis.z > 0.000000001f)
            {
                destTurn = 1f;
            }
            else if (helm.Rotation.Axis.z < -0.000000001f)
            {
                destTurn = -1f;
            }
            else
            {
                destTurn = 0f;
            }

            // Without an engine no parameters are written, because the blended speeds live on the
            // engine.
            if (engine != null)
            {
                // Lerp(target, stored, t) equals target + (stored - target) * t, where target is
                // dest*0.5+0.5, mapping -1 to 0, 0 to 0.5 and 1 to 1. With target 1, stored 0.5
                // and t 0.1 the result is 0.95.
                helmMoveAudio.SetParameter(HELM_VERTICAL_SPEED,    Mathf.Lerp(destVertical * 0.5f + 0.5f,   engine.CurrentHelmVerticleAudioSpeed, Time.deltaTime * helm.HelmVerticalAdjustSpeed));
                helmMoveAudio.SetParameter(HELM_TURN_SPEED,        Mathf.Lerp(destTurn * 0.5f + 0.5f,       engine.CurrentHelmTurnAudioSpeed, Time.deltaTime * helm.HelmTurnAdjustSpeed));
                helmMoveAudio.SetParameter(HELM_HORIZONTAL_SPEED,  Mathf.Lerp(destHorizontal * 0.5f + 0.5f, engine.CurrentHelmHorizontalAudioSpeed, Time.deltaTime * helm.HelmHorizontalAdjustSpeed));

                // The direction compares the target with the stored speed before the engine values
                // are overwritten at the end of this block: 0 when exactly equal, 1 when the
                // target is higher, -1 when it is lower.
                if (destVertical * 0.5f + 0.5f == engine.CurrentHelmVerticleAudioSpeed)
                {
                    helmMoveAudio.SetParameter(HELM_VERTICAL_INCREASE, 0f);
                }
                else if (destVertical * 0.5f + 0.5f > engine.CurrentHelmVerticleAudioSpeed)
                {
                    helmMoveAudio.SetParameter(HELM_VERTICAL_INCREASE, 1f);
                }
                else 
                {
                    helmMoveAudio.SetParameter(HELM_VERTICAL_INCREASE, -1f);
                }

                if (destTurn * 0.5f + 0.5f == engine.CurrentHelmTurnAudioSpeed)
                {
                    helmMoveAudio.SetParameter(HELM_TURN_INCREASE, 0f);
                }
                else if (destTurn * 0.5f + 0.5f > engine.CurrentHelmTurnAudioSpeed)
                {
                    helmMoveAudio.SetParameter(HELM_TURN_INCREASE, 1f);
                }
                else
                {
                    helmMoveAudio.SetParameter(HELM_TURN_INCREASE, -1f);
                }

                if (destHorizontal * 0.5f + 0.5f == engine.CurrentHelmHorizontalAudioSpeed)
                {
                    helmMoveAudio.SetParameter(HELM_HORIZONTAL_INCREASE, 0f);
                }
                else if (destHorizontal * 0.5f + 0.5f > engine.CurrentHelmHorizontalAudioSpeed)
                {
                    helmMoveAudio.SetParameter(HELM_HORIZONTAL_INCREASE, 1f);
                }
                else
                {
                    helmMoveAudio.SetParameter(HELM_HORIZONTAL_INCREASE, -1f);
                }

                // Same expressions as the parameters above, so the engine keeps exactly the values
                // just sent, and they become the starting point for the next frame.
                engine.CurrentHelmVerticleAudioSpeed = Mathf.Lerp(destVertical * 0.5f + 0.5f, engine.CurrentHelmVerticleAudioSpeed, Time.deltaTime * helm.HelmVerticalAdjustSpeed);
                engine.CurrentHelmTurnAudioSpeed = Mathf.Lerp(destTurn * 0.5f + 0.5f, engine.CurrentHelmTurnAudioSpeed, Time.deltaTime * helm.HelmTurnAdjustSpeed);
                engine.CurrentHelmHorizontalAudioSpeed = Mathf.Lerp(destHorizontal * 0.5f + 0.5f, engine.CurrentHelmHorizontalAudioSpeed, Time.deltaTime * helm.HelmHorizontalAdjustSpeed);
            }
           
        }
    }

    /// <summary>
    /// Binds the helm beside the player ship's engine (the object tagged "Player Engine").
    /// </summary>
    public void SetHelmAudio(StudioEventEmitter emitter)
    {
        helmMoveAudio = emitter;
        // FindWithTag returns null when no object carries the tag, and GetComponent on that null
        // then throws.
        helm = GameObject.FindWithTag("Player Engine").GetComponent<Helm>();

    }
    /// <summary>
    /// Binds the player ship's engine (the object tagged "Player Engine").
    /// </summary>
    public void SetEngineAudio(StudioEventEmitter emitter)
    {
        engineMoveAudio = emitter;
        engine = GameObject.FindWithTag("Player Engine").GetComponent<ShipEngine>();
    }
}
