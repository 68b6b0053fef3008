using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Input;
using SYSALIN.Client;
using SYSALIN.Ship.Modules;
using SYSALIN.UI;
using Debug = System.Diagnostics.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Gags = SYSALIN.Game.GameplaySettings;
using RSG;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
/// <summary>
/// Describes the state that joins an external game.
/// </summary>
    public class GSJoinExternalGame : GSBase
    {
        public string _roomToJoin;
        public string _regionToJoin;
        public override void OnEnter(IState previous)
        {
            base.OnEnter(previous);

           // On failure the player returns to the play menu.
           GameState.StartGame().Catch(e =>
            {
                CgDebug.Log("Failed to join PUN External Game: " + e.Message);
                StateUtils.ActiveFlow.EnterPlayMenu();
            });
        }

        public void SetPhotonRoomToJoin(string room)
        {
            _roomToJoin = room;
        }

        public void SetRegionToJoin(string region)
        {
            _regionToJoin = region;
        }

        public override void UpdateState()
        {
        }

        public IPromise WaitOnBlockingScreen()
        {
            // Errors from hiding the panel are swallowed so that the promise always resolves.
            return LoadingUI.Instance.HideBlockingPanel().Catch(e => { });
        }
    }
}
