/*
 * Feeds one player's game state into an FMOD voice event. Init stores the event and hooks the
 * player's in-ship and pilot watchers, and Update sets the event's 3D position every frame. In the
 * pre-game and hub loop states the position is reworked for the hub and the maintenance elevators;
 * in any other state the world position is used. Start must run before a watcher fires, since
 * coopStats is found there on the parent PhotonView's object.
 */
using SYSALIN.Game.Player;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Ship.Modules;
using FMODUnity;
using Photon.Pun;
using Unity.Services.Vivox;
using UnityEngine;

public class PlayerVoiceStats : MonoBehaviour
{
    public Player gamePlayer;
    public FMOD.Studio.EventInstance fmodEvent;
    public CoopBuddyStatsSync coopStats;



    public void Start()
    {
        coopStats = gameObject.GetComponentInParent<PhotonView>().gameObject.GetComponent<CoopBuddyStatsSync>();
    }

    public void CheckEvent(string cloudID, FMOD.Studio.EventInstance instance)
    {
    }

    public void Init(FMOD.Studio.EventInstance fmod)
    {
        GameLoopManager.gameStateMachine.Observe(this, StateChanged);
        fmodEvent = fmod;

        gamePlayer.IsInShip.Watch(OnShipStateChanged);
        gamePlayer.IsPilot.Watch(PilotStateChanged);
    }

    public void OnShipStateChanged(bool obj)
    {
        if (obj)
        {
            // The list position is shifted up by one so that 0 stays free for "not in ship"; the
            // player at list position 0 sends 1.
            fmodEvent.setParameterByName("InShipPlayer", coopStats.PlayerListPosition.Value + 1);
        }
        else
        {
            fmodEvent.setParameterByName("InShipPlayer", 0);
        }
    }

    public void PilotStateChanged(bool obj)
    {
        if (obj == true)
        {
            fmodEvent.setParameterByName("ShipPilotBool", 1);
        }
        else
        {
            fmodEvent.setParameterByName("ShipPilotBool", 0);
        }

    }

    public void Update()
    {
        if (fmodEvent.isValid())
        {
            Vector3 playerPosition = transform.position;

            // Whenever the state machine holds anything other than a GameState, this logs and
            // skips positioning, every frame, until that changes.
            if (GameLoopManager.gameStateMachine.State is not GameState gameStateMachine)
            {
                Debug.Log("PlayerVoiceStats: is not GameSTATEmachine");
                return;
            }

            if (gameStateMachine.GameLoop == GameState.GameLoop.PRE_GAME || gameStateMachine.GameLoop == GameState.GameLoop.HUB)
            {
                bool inElevator = gamePlayer.IsInElevator.Value;
                bool inHub = gamePlayer.InHub.Value;
                Vector3 pos = gamePlayer.transform.localPosition;

                fmodEvent.setParameterByName("BiomassStation", inHub ? 0 : 1);

                if (inHub && !inElevator)
                {
                    // In the hub but outside an elevator, the local position is used with its
                    // height flattened to 0.
                    pos.y = 0;
                }else if (inElevator)
                {
                    var stats = coopStats;
                    int elevatorPos = stats.PlayerListPosition.Value + 1;
                    // The origin moves 7.7 units along x for each list position: position 0 gives
                    // x = -3.009 + 7.7 × 0.5 ≈ 0.841, and position 1 gives ≈ 8.541.
                    Vector3 ogPos = new Vector3(-3.00899076f + (7.7f * (stats.PlayerListPosition.Value+0.5f)) , 1.42f, 24.3299332f);

                    // World position minus that origin is the player's offset from their own
                    // slot's origin, and that offset becomes the event's position.
                    pos = playerPosition - ogPos;

                    fmodEvent.setParameterByName("MaintenanceElevator", elevatorPos);
                }
                else
                {
                    fmodEvent.setParameterByName("MaintenanceElevator", 0); 
                }

                fmodEvent.set3DAttributes(pos.To3DAttributes());
                return;
            }

            fmodEvent.set3DAttributes(playerPosition.To3DAttributes());
        }
    }

    public void OnDestroy()
    {
        GameLoopManager.gameStateMachine.Ignore(this);
    }
}
