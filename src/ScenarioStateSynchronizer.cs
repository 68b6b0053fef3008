/*
 * Mirrors scenario timers and classifier flags from the writing Photon client to the other
 * clients, and forwards room callbacks to the encounter and survivor managers. Classifier timer
 * start and end events fill activeTimers. Each serialize tick writes the timers, followed by three
 * fixed-size blocks of classifier flags, and readers unpack them in the same order. Readers
 * replace their timer set with the received one, dropping any key that was not sent. While
 * enabled, the same object runs the scenario classifier update in every NetworkUpdate frame phase.
 */
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios;
using Gameplay;
using JetBrains.Annotations;
using Photon.Pun;
using ResourceAssets;
using Steamworks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN;
using Unity.Mathematics;
using UnityEngine;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Game.Scenarios.Conditions;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using Photon.Pun.UtilityScripts;
using Photon.Realtime;
using Unity.Collections.LowLevel.Unsafe;
using Unity.Profiling;
using ExitGames.Client.Photon;

using static Unity.Mathematics.math;
using static UnityEngine.Physics;
using static UnityEngine.Vector3;
using Debug = UnityEngine.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Random = UnityEngine.Random;
using static SYSALIN.Game.Scenarios.Classifier;

/// <summary>
/// Carries one classifier timer and the context it was started with, in a form that can be written
/// to and read from a Photon stream; the Id is not part of the stream and travels as the dictionary
/// key.
/// </summary>
public struct TimerData
{
    public string Id;
    public int LocalIndex;
    public int Number;
    public int StartTime;

    public ContextData data;
    public ContextData Data => data;

    public struct ContextData
    {
        public int PlayerId;
        public int OrbitObjectId;
        public GUIDUnion OrbitObjectGuid;
        public Vector3 OrbitObjectPosition;
        public int SectorId;
    }

    /// <summary>
    /// Copies the context fields that can be synced; CreateContext rebuilds a ClassifierContext
    /// from exactly these five fields.
    /// </summary>
    public void LoadContext(ClassifierContext context)
    {
        data.PlayerId = context.PlayerId;
        data.OrbitObjectGuid = context.OrbitObjectGUID;
        data.OrbitObjectId = context.OrbitObjectId;
        data.OrbitObjectPosition = context.OrbitObjectPosition;
        data.SectorId = context.SectorId;
    }

    public ClassifierContext CreateContext()
    {
        var context = new ClassifierContext()
        {
            PlayerId = data.PlayerId,
            OrbitObjectGUID = data.OrbitObjectGuid,
            OrbitObjectId = data.OrbitObjectId,
            OrbitObjectPosition = data.OrbitObjectPosition,
            SectorId = data.SectorId,
        };
        return context;
    }

    /// <summary>
    /// Write and Load must keep the same field order because the stream has no field names: index,
    /// number and start time come first, then the five context fields.
    /// </summary>
    public void Write(PhotonStream stream)
    {
        stream.SendNext(LocalIndex);
        stream.SendNext(Number);
        stream.SendNext(StartTime);
        
        stream.SendNext(data.PlayerId);
        // The GUID is sent in its string form and parsed back with the GUIDUnion string
        // constructor in Load.
        stream.SendNext(data.OrbitObjectGuid.ToString());
        stream.SendNext(data.OrbitObjectId);
        stream.SendNext(data.OrbitObjectPosition);
        stream.SendNext(data.SectorId);
        
    }
    public void Load(PhotonStream stream)
    {
        LocalIndex = (int) stream.ReceiveNext();
        Number = (int) stream.ReceiveNext();
        StartTime = (int) stream.ReceiveNext();
        data.PlayerId = (int) stream.ReceiveNext();
        data.OrbitObjectGuid = new GUIDUnion((string)stream.ReceiveNext());
        data.OrbitObjectId = (int) stream.ReceiveNext();
        data.OrbitObjectPosition = (Vector3) stream.ReceiveNext();
        data.SectorId = (int) stream.ReceiveNext();;
    }
}

public class ScenarioStateSynchronizer : MonoBehaviourPun, IPunObservable, IInRoomCallbacks
{
    /// <summary>
    /// Keyed by timer id; holds the timers this client knows about, filled by timer events on the
    /// writer and by ReadTimerData on readers.
    /// </summary>
    public Dictionary<string, TimerData> activeTimers = new();
    /// <summary>
    /// The three cached flag lists are matched by index between clients, so both sides must hold
    /// their entries in the same order.
    /// </summary>
    public List<CachedClassifierData> questClassifierData = new();
    public List<CachedClassifierData> sectorObjectiveClassifierData = new();
    public List<CachedClassifierData> destinationSectorObjectiveClassifierData = new();

    /// <summary>
    /// Scratch lists that ReadTimerData clears and reuses on every tick instead of allocating new
    /// ones.
    /// </summary>
    public List<string> receivedTimers = new();
    public List<string> toRemoveKeys = new();
    public void Awake()
    {
        // Registers this object as the one ScenarioState talks to; the last instance to wake
        // overwrites any earlier one.
        ScenarioState.ActiveSynchronizer = this;
    }
    
    public Dictionary<string, TimerData> ActiveTimers => activeTimers;

    public void OnEnable()
    {
        Classifier.OnTimerStartBase += OnTimerStart;

        Classifier.OnTimerEndBase += OnTimerEnd;

        // Passes true to register UpdateClassifierState for the NetworkUpdate phase; OnDisable
        // makes the same call with false.
        FrameClock.OnUpdate.AddListener(FrameClock.Phase.NetworkUpdate, UpdateClassifierState, true);
    }

    public void OnDisable()
    {
        Classifier.OnTimerStartBase -= OnTimerStart;
        Classifier.OnTimerEndBase -= OnTimerEnd;
        
        FrameClock.OnUpdate.AddListener(FrameClock.Phase.NetworkUpdate, UpdateClassifierState, false);
    }

    public void OnTimerStart(string id, int index, int startTime, int number, ClassifierContext context)
    {
        TimerData timer = new TimerData
        {
            Id = id,
            LocalIndex = index,
            Number = number,
            StartTime = startTime,
        };
        timer.LoadContext(context);

        // Indexing overwrites an existing timer with the same id instead of throwing, as Add
        // would.
        activeTimers[id] = timer;
    }

    public void OnTimerEnd(string id, int index, int number)
    {
        // The entry is looked up before the id is removed, so its data can also be taken out of
        // timerData.
        if(ScenarioState.Shared.timers.TryGetValue(id, out var data))
        {
            ScenarioState.Shared.timerData.Remove(data);
        }
        ScenarioState.Shared.timers.Remove(id);
        activeTimers.Remove(id);
    }

    /// <summary>   Serialise Observers. </summary>
    ///
    /// <param name="stream">   The stream. </param>
    /// <param name="info">     The information. </param>

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        /*if this object belongs to the MasterClient, it will be written into the stream.
        for all other objects, this code will just read what was written.*/

        if (stream.IsWriting)
        {
            // Timers are written before classifier flags, and the read branch must consume them in
            // that same order.
            WriteTimerData(stream);
            WriteClassifierData(stream);
        }
        else
        {
            ReadTimerData(stream);
            ReadClassifierData(stream);
        }
    }

    /// <summary>   Writes timer data. </summary>
    ///
    /// <param name="stream">   The stream. </param>

    public void WriteTimerData(PhotonStream stream)
    {
        if (activeTimers.Count(v => ReferenceEquals(v.Value, null))>0)
        {
            InGameLogger.LogError("IM SORRY WHY ARE THESE NULL");
            Debug.LogError("IM SORRY WHY ARE THESE NULL");
        }
        
        // The count goes first so that ReadTimerData knows how many key and TimerData records
        // follow.
        stream.SendNext(activeTimers.Count);
        foreach (var timer in activeTimers)
        {
            stream.SendNext(timer.Key);
            timer.Value.Write(stream);
        }
    }
    
    /// <summary>   Reads timer data. </summary>
    ///
    /// <param name="stream">   The stream. </param>

    public void ReadTimerData(PhotonStream stream)
    {
        var count = (int)stream.ReceiveNext();
        receivedTimers.Clear();
        for (int i = 0; i < count; i++)
        {
            var key = (string)stream.ReceiveNext();
            receivedTimers.Add(key);
            // Each timer is rebuilt from default and filled only from the stream, so its Id field
            // stays unset on readers.
            TimerData timer = default;
            timer.Load(stream);
            activeTimers[key] = timer;
        }

        // Any local timer whose key was not in this tick's message is removed here and from the
        // shared timer table, so the reader's set matches the writer's.
        toRemoveKeys.Clear();
        foreach (var kvp in activeTimers)
        {
            if (!receivedTimers.Contains(kvp.Key))
            {
                toRemoveKeys.Add(kvp.Key);
            }
        }

        foreach (var key in toRemoveKeys)
        {
            activeTimers.Remove(key);
            ScenarioState.Shared.timers.Remove(key);
        }
    }

    /// <summary>   Writes classifier data. </summary>
    ///
    /// <param name="stream">   The stream. </param>

    public void WriteClassifierData(PhotonStream stream)
    {
        stream.SendNext(questClassifierData.Count);
        foreach (var d in questClassifierData)
        {
            stream.SendNext(d.IsActive);
            stream.SendNext(d.IsUsed);
        }
        // Pads the quest block to 90 slots of three values each so the message keeps a fixed
        // shape: with 3 quest entries this writes 1 count, 6 flags, then 87 padding triples.
        for(int i = questClassifierData.Count; i < 90; i++)
        {
            stream.SendNext(false);
            stream.SendNext(false);
            stream.SendNext(0);
        }

        stream.SendNext(sectorObjectiveClassifierData.Count);
        foreach (var d in sectorObjectiveClassifierData)
        {
            stream.SendNext(d.IsActive);
            stream.SendNext(d.IsUsed);
        }
        for (int i = sectorObjectiveClassifierData.Count; i < 30; i++)
        {
            stream.SendNext(false);
            stream.SendNext(false);
            stream.SendNext(0);
        }

        stream.SendNext(destinationSectorObjectiveClassifierData.Count);
        foreach (var d in destinationSectorObjectiveClassifierData)
        {
            stream.SendNext(d.IsActive);
            stream.SendNext(d.IsUsed);
        }
        for (int i = destinationSectorObjectiveClassifierData.Count; i < 60; i++)
        {
            stream.SendNext(false);
            stream.SendNext(false);
            stream.SendNext(0);
        }
    }
    
    /// <summary>   Reads classifier data. </summary>
    ///
    /// <param name="stream">   The stream. </param>

    public void ReadClassifierData(PhotonStream stream)
    {
        
        // Mirrors WriteClassifierData: a count, that many flag pairs, then padding triples up to
        // the block size.
        int count = (int)stream.ReceiveNext();
        for (int i = 0; i < count; i++)
        {
            bool active = (bool)stream.ReceiveNext();
            bool used = (bool)stream.ReceiveNext();
            // Received entries beyond the local list length are read and dropped so the stream
            // stays aligned.
            if (questClassifierData.Count > i)
            {
                questClassifierData[i].IsActive = active;
                questClassifierData[i].IsUsed = used;
            }
        }
        // Padding values are consumed only to advance the stream; they are not stored.
        for (int i = count; i < 90; i++)
        {
            bool active = (bool)stream.ReceiveNext();
            bool used = (bool)stream.ReceiveNext();
            stream.ReceiveNext();
        }

        count = (int)stream.ReceiveNext();
        for (int i = 0; i < count; i++)
        {
            bool active = (bool)stream.ReceiveNext();
            bool used = (bool)stream.ReceiveNext();
            if (sectorObjectiveClassifierData.Count > i)
            {
                sectorObjectiveClassifierData[i].IsActive = active;
                sectorObjectiveClassifierData[i].IsUsed = used;
            }
        }
        for (int i = count; i < 30; i++)
        {
            bool active = (bool)stream.ReceiveNext();
            bool used = (bool)stream.ReceiveNext();
            stream.ReceiveNext();
        }


        // The destination block is padded to 60 slots, matching the writer.
        count = (int)stream.ReceiveNext();
        for (int i = 0; i < count; i++)
        {
            bool active = (bool)stream.ReceiveNext();
            bool used = (bool)stream.ReceiveNext();
            if (destinationSectorObjectiveClassifierData.Count > i)
            {
                destinationSectorObjectiveClassifierData[i].IsActive = active;
                destinationSectorObjectiveClassifierData[i].IsUsed = used;
            }
        }
        for (int i = count; i < 60; i++)
        {
            bool active = (bool)stream.ReceiveNext();
            bool used = (bool)stream.ReceiveNext();
            stream.ReceiveNext();
        }
    }

    public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
	{
    }

    public void ActivateTimers()
	{
        ScenarioState.Shared.SceduleTimers();
    }

    /// <summary>   Update Classifier State. </summary>
    public void UpdateClassifierState()
    {
        // Does nothing until a shared ScenarioRunner exists.
        if(ScenarioRunner.Shared == null) return;
        ScenarioRunner.Shared.UpdateClassifierState();
        
    }
    
    public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
    {
        // Room membership and room property changes are passed straight to EncounterManager.
        EncounterManager.Instance.OnPlayerEnteredRoom(newPlayer);
    }
	
	public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
	{
        EncounterManager.Instance.OnPlayerLeftRoom(otherPlayer);
	}
    
    public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {
        EncounterManager.Instance.OnRoomPropertiesUpdate(propertiesThatChanged);
    }

    public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, Hashtable changedProps)
    {
        // Acts only when the player difficulty key changed and this client is the master; the
        // sector spawn level is pushed again only when the lowest difficulty modifier actually
        // changed.
        if (changedProps.TryGetValue(StringKeys.PlayerDif, out var difValue))
        {
            if (PhotonNetwork.IsMasterClient)
            {
                if (DifficultyModifier.Instance.UpdateLowestDifficultyModifier(targetPlayer))
                {
                    SurvivorQuestManager.Instance.UpdateSectorSpawnLevel();
                }
            }
        }
    }

    /// <summary>
    /// Only these two flags are synced per entry, inside the fixed block sizes used by
    /// WriteClassifierData.
    /// </summary>
    public class CachedClassifierData
    {
        public bool IsActive;
        public bool IsUsed;
    }
}
