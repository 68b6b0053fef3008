/*
 * A quest-start countdown shared over Photon. UpdateQuestProcess runs it down in _timeLeft each
 * frame from the number of players in the start zone. Whole seconds are published through
 * SetSecondsLeft, which raises the hub manager's timer event only when the value changes.
 * OnPhotonSerializeView sends SecondsLeft from the master and applies the received value on other
 * clients through the same setter, so their timer events fire as well.
 */
using System;
using System.Runtime.CompilerServices;
using Cinemachine;
using Sirenix.OdinInspector;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using Code.Gameplay;
using FMODUnity;
using Gameplay.Tags;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Serialization;
using Opsive.Shared.Events;
using System.Linq;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using Opsive.UltimateCharacterController.Events;
using Unity.Burst.Intrinsics;
using UnityEngine.InputSystem;
using Quaternion = UnityEngine.Quaternion;
using Random = System.Random;
using Vector3 = UnityEngine.Vector3;
using Ray = UnityEngine.Ray;

namespace Gameplay.Quests
{
    public class QuestStartProcess : IPunObservable
    {
        public const int START_PROCESS_DURATION_ALLPLAYERS = 6;
        public const int START_PROCESS_DURATION = 30;

        public float _timeLeft = 0;
        public bool _allPlayersWereInZone = false;

        public int SecondsLeft { get; set; }
        
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // Writing and reading are checked separately: only the master sends and only
            // non-masters read, so each write carries one int.
            if (stream.IsWriting && PhotonNetwork.LocalPlayer.IsMasterClient) //It's us sending to others
            {
                stream.SendNext(SecondsLeft);
            }

            if (!stream.IsWriting && !PhotonNetwork.IsMasterClient)
            {
                //It's the rest receiving from us
                var secondsLeftNetworked = (int)stream.ReceiveNext();
                SetSecondsLeft(secondsLeftNetworked);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartProcess()
        {
            _counting = true;
            _allPlayersWereInZone = false;
            _timeLeft = START_PROCESS_DURATION;
            SetSecondsLeft(START_PROCESS_DURATION);
        }

        [NonSerialized] private bool _counting;

        /// <summary>
        /// One frame of the countdown on the master: it runs while players stand in the zone
        /// (30 s, cut to 6 s once the whole room is in) and is dropped when the zone empties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateQuestProcess(int playersInZoneCount)
        {
            // Without a room, such as offline, the total counts as one player.
            int totalPlayersInRoom = PhotonNetwork.CurrentRoom != null ? PhotonNetwork.CurrentRoom.PlayerCount : 1;
            if (playersInZoneCount <= 0 || !HasEnoughPlayersToBeginCountdown(totalPlayersInRoom, playersInZoneCount))
            {
                _counting = false;
                _allPlayersWereInZone = false;
                _timeLeft = 0;
                SetSecondsLeft(0);
                return;
            }
            if (!_counting)
            {
                StartProcess();
            }
            bool allPlayersInZone = playersInZoneCount >= totalPlayersInRoom;
            if (allPlayersInZone && !_allPlayersWereInZone)
            {
                // Mathf.Min keeps a countdown that is already shorter. The cut happens only on the
                // frame the whole room first stands in the zone. Example: 20.3 s left drops to 6,
                // while 4.2 s stays 4.2.
                _timeLeft = Mathf.Min(_timeLeft, START_PROCESS_DURATION_ALLPLAYERS);
            }
            _allPlayersWereInZone = allPlayersInZone;
            _timeLeft = Mathf.Max(0f, _timeLeft - Time.deltaTime);
            // CeilToInt shows 0.2 s as 1, so 0 appears only once _timeLeft reaches 0.
            SetSecondsLeft(Mathf.CeilToInt(_timeLeft));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasEnoughPlayersToBeginCountdown(int totalPlayersInRoom, int playersInZoneCount)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSecondsLeft(int secondsLeft)
        {
            // Returning on an unchanged value makes the event fire once per whole second instead
            // of every frame.
            if (SecondsLeft == secondsLeft)
            {
                return;
            }
            SecondsLeft = secondsLeft;
            Gameplay.Hub.HubQuestManager.Instance?.OnQuestStartTimerUpdated?.Invoke(secondsLeft);
        }
    }

}
