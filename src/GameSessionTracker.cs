/*
 * Counts session statistics (kills, deaths, damage, alloys, biomass and start time) through static
 * On methods that write into the single Instance. The master stores the start time in room
 * properties and pushes its statistics to other clients every five seconds. Receivers replace
 * their own numbers with the master's. When the master switches, the setup is repeated on the new
 * master.
 */
using SYSALIN.Game;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class GameSessionTracker : MonoBehaviourPun, IInRoomCallbacks
{ 
    public static GameSessionTracker Instance { get; set; }
    /// <summary>
    /// Instance must have been set in Awake before this is read.
    /// </summary>
    public static GameSessionStatistics Statistics => Instance._statistics;
    
    public GameSessionStatistics _statistics;
    /// <summary>
    /// Seconds between the master's statistics pushes.
    /// </summary>
    public readonly int _syncInterval = 5;
    public DateTime _nextSyncTime;
    public Coroutine _syncTimer;

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        SYSALIN.Game.Player.Player.OnLifeformDeath += OnLifeformDeath;
        PhotonNetwork.AddCallbackTarget(this);
        CheckMasterStatus();
    }

    /// <summary>
    /// A player's death heard on this client counts once in the session's statistics.
    /// </summary>
    public void OnLifeformDeath(DeathCause cause, int actorId)
    {
        // Only the tracker that is the current Instance counts the death.
        if (Instance == this)
            OnPlayerDeath(1);
    }

    public void CheckMasterStatus()
    {
        // Only the master stores the start time, both as room-property ticks and in the
        // statistics, and starts the sync coroutine.
        if (PhotonNetwork.IsMasterClient)
        {
            ExitGames.Client.Photon.Hashtable customProps = new ExitGames.Client.Photon.Hashtable();
            customProps.Add("GameSessionTracker_StartTime", DateTime.Now.Ticks);
            PhotonNetwork.CurrentRoom.SetCustomProperties(customProps);
            Instance._statistics.QuestStartTime = DateTime.Now;
            _syncTimer = StartCoroutine(SyncStatisticsTimer());
        }
    }

    public void OnDestroy()
    {
        SYSALIN.Game.Player.Player.OnLifeformDeath -= OnLifeformDeath;
        PhotonNetwork.RemoveCallbackTarget(this);
        Unsubscribe();
    }

    public void Unsubscribe()
    {
        if (GameSessionManager.Instance.IsMultiplayerSession)
            Destroy(this);
    }

    /// <summary>
    /// Repeats until the coroutine is stopped or this component is destroyed.
    /// </summary>
    public IEnumerator SyncStatisticsTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(_syncInterval);
            SendData();
        }
    }

    public void SendData()
    {
        // Sent to others only, so the master keeps its counts and receivers replace theirs.
        // QuestStartTime travels as ticks and is rebuilt with new DateTime(ticks).
        photonView.RPC("DistributeData", RpcTarget.Others, GameSessionTracker.Instance._statistics.TotalEnemiesKilled, 
            GameSessionTracker.Instance._statistics.PlayerDeaths, GameSessionTracker.Instance._statistics.TotalDamageInflicted, GameSessionTracker.Instance._statistics.TotalShipDamageTaken,
            GameSessionTracker.Instance._statistics.TotalAlloysCollected, GameSessionTracker.Instance._statistics.TotalBiomassCollected, GameSessionTracker.Instance._statistics.QuestStartTime.Ticks);
    }

    [PunRPC]
    public void DistributeData(int enemiesKilled, int playerDeaths, long damageInflicted, long damageReceived, int alloysCollected, int biomassCollected,
        long questStartTimeInBinary)
    {
        GameSessionTracker.Instance._statistics.TotalEnemiesKilled = enemiesKilled;
        GameSessionTracker.Instance._statistics.PlayerDeaths = playerDeaths;
        GameSessionTracker.Instance._statistics.TotalDamageInflicted = damageInflicted;
        GameSessionTracker.Instance._statistics.TotalShipDamageTaken = damageReceived;
        GameSessionTracker.Instance._statistics.TotalAlloysCollected = alloysCollected;
        GameSessionTracker.Instance._statistics.TotalBiomassCollected = biomassCollected;
        GameSessionTracker.Instance._statistics.QuestStartTime = new DateTime(questStartTimeInBinary);
    }

    public static void OnEnemyKilled(int amount)
    {
        GameSessionTracker.Instance._statistics.TotalEnemiesKilled += amount;
    }

    public static void OnPlayerDeath(int amount)
    {
        GameSessionTracker.Instance._statistics.PlayerDeaths += amount;
    }
    public static void OnDamageInflicted(float amount)
    {
        // Damage is truncated to int before it is added, so 12.9 adds 12.
        GameSessionTracker.Instance._statistics.TotalDamageInflicted += (int)amount;
    }

    public static void OnShipDamageTaken(float amount)
    {
        GameSessionTracker.Instance._statistics.TotalShipDamageTaken += (int)amount;
    }

    public static void OnAlloyCollected(int amount)
    {
        GameSessionTracker.Instance._statistics.TotalAlloysCollected += amount;
    }
    public static void OnBiomassCollected(int amount)
    {
        GameSessionTracker.Instance._statistics.TotalBiomassCollected += amount;
    }

    public void OnPlayerEnteredRoom(Player newPlayer)
    {
       
    }

    public void OnPlayerLeftRoom(Player otherPlayer)
    {
        // When this client is left alone in the room, the matchmaking version is set to 1.
        if (PhotonNetwork.CurrentRoom.PlayerCount == 1)
        {
            HotJoinVersionUpdatePatch.RefreshMatchmakingVersion(1);
            Debug.Log("Matchmaking version changed to value: " + 1);
        }
    }

    public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {
       
    }

    public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
    {
        
    }

    public void OnMasterClientSwitched(Player newMasterClient)
    {
        // Every client runs this on a switch; only the new master's call does anything.
        CheckMasterStatus();
    }
}
