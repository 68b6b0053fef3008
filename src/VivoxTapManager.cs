/*
 * Keeps one FMOD voice event for each remote Vivox participant, keyed by cloud ID. VivoxCore's
 * channel entry and exit events drive AddTap and RemoveTap. AddTap waits for the participant and
 * then calls CreateTap, which attaches an emitter object under the participant's player, registers
 * its event in FmodEvents and raises OnEventAdded; RemoveTap stops the event and drops it. When
 * debugPrefab is set, a listener object for each participant is also kept in Taps. With the Vivox
 * debug flag on, changes to FmodEvents are pushed to adapter.availableEvents. A single instance is
 * kept through the static Instance.
 */
using SYSALIN;
using FMODUnity;
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.Services.Vivox;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class VivoxTapManager : MonoBehaviour
{
    public static VivoxTapManager instance;

    public static VivoxTapManager Instance
    {
        get => instance;
        set => instance = value;
    }

    public Dictionary<string, FMOD.Studio.EventInstance> FmodEvents;
    public Dictionary<string, GameObject> Taps;

    public Action<string, FMOD.Studio.EventInstance> OnEventAdded;

    public GameObject debugPrefab;
    public VivoxAdapter adapter;

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A second manager removes only this component and leaves its GameObject alive.
            Destroy(this);
        }
    }

    public IEnumerator Start()
    {
        // The dictionaries are created here, not in Awake, so RemoveTap and Register rely on Start
        // having run before any channel event arrives.
        FmodEvents = new Dictionary<string, FMOD.Studio.EventInstance>();
        Taps = new Dictionary<string, GameObject>();

        Debug.Log("VivoxTaps: " + VivoxCoreInitializer.State);
        // Polls once per frame until Vivox reports Initialized, then calls Setup.
        while (VivoxCoreInitializer.State != VivoxState.Initialized)
        {
            yield return null;
        }
        Setup();
    }


    public void OnEnable()
    {
        VivoxCore.ChannelEntered += AddTap;
        VivoxCore.ChannelExited += RemoveTap;
    }

    public void OnDisable()
    {
        VivoxCore.ChannelEntered -= AddTap;
        VivoxCore.ChannelExited -= RemoveTap;
        
    }

    public void Setup()
    {
    }

    public void OnChannelsLeft()
    {

    }

    public void RemoveTap(string cloudID)
    {
        Debug.Log("VivoxTaps: REMOVE TAP: " + cloudID);

        if (!FmodEvents.TryGetValue(cloudID, out FMOD.Studio.EventInstance fmodEvent))
        {
            return;
        }

        fmodEvent.getVolume(out float vol);
        fmodEvent.release();
        fmodEvent.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        FmodEvents.Remove(cloudID);

        // Taps is filled only when debugPrefab is set, so without it there is nothing more to
        // clean up and no debug update is pushed.
        if (debugPrefab == null)
        {
            return;
        }

        GameObject go = Taps[cloudID];
        Taps.Remove(cloudID);

        TapListener listener = go.GetComponent<TapListener>();
        listener.debugPrefab.SetActive(false);

        GameObject.Destroy(listener.debugPrefab);


        if (VivoxNetworkAdapter.VivoxDebugFlag)
        {
            adapter.availableEvents.OnNext(FmodEvents);
        }
    }

    public void AddTap(string cloudID)
    {
        VivoxParticipant participant = VivoxCore.GetParticipantFromChannel(cloudID);

        Debug.Log("VivoxTaps: WAIT FOR PARTICIPANT: " + cloudID);

        // The lambda refreshes the captured participant, and CreateTap gets whatever that variable
        // holds when AsyncHandler calls WaitForPhotonPlayer.
        AsyncHandler.CallWhenReady(4.0f, () => participant = VivoxCore.GetParticipantFromChannel(cloudID), WaitForPhotonPlayer);

        void WaitForPhotonPlayer()
        {
            CreateTap(participant, cloudID);
        }
    }

    public void CreateTap(VivoxParticipant participant, string cloudID)
    {
        Debug.Log("CreateTap");
        if (participant.ChannelSession.Channel.Name == VivoxAdapter.basicLobbyChannelName)
        {
            Debug.Log(" " + VivoxAdapter.BasicLobbyChannelName + "   is lobby channel " + cloudID);
            return;
        }

        if (cloudID == "default" || cloudID == "new channel")
        {
            Debug.Log("cloudID is weird: " + cloudID);
            return;
        }

        GameObject po = new GameObject("VivoxTapHandler");
        po.transform.position = participant.Player.transform.position;
        po.transform.SetParent(participant.Player.transform);

        if (debugPrefab != null)
        {
            GameObject listenerPF = Instantiate(debugPrefab, participant.Player.transform.position, Quaternion.identity);
            listenerPF.transform.SetParent(participant.Player.transform);

            TapListener listener = listenerPF.GetComponent<TapListener>();
            listener.debugPrefab = listenerPF;
            listener.SetListener(participant);
            Taps[cloudID] = listenerPF;
        }

        // The local player may get a debug listener but no FMOD event, so CreateTap never
        // registers an event for the local cloud ID.
        if (VivoxAdapter.LocalCloudID == cloudID)
        {
            Debug.Log("found our player");
            return;
        }

        StudioEventEmitter em = po.AddComponent<StudioEventEmitter>();

        em.EventInstance = RuntimeManager.CreateInstance("event:/VO");
        em.EventInstance.setParameterByName("VivoxMicrophoneMute", 0);
        em.PlayEvent = EmitterGameEvent.ObjectEnable;
        em.StopEvent = EmitterGameEvent.ObjectDisable;
        em.EventInstance.setParameterByName("cycle", UnityEngine.Random.Range(0.0f, 1.0f));
        em.ParameterUpdateOption = EventInstanceUpdateOption.UPDATE_PARAMETER_REAL_TIME;
        em.OverrideMaxDistance = true;
        em.OverrideMinDistance = true;
        em.OverrideAttenuation = true;
        // These override the event's own attenuation with a 15 to 50 unit range.
        em.MinimumDistance = 15.0f;
        em.MaximumDistance = 50.0f;

        em.Play();

        VivoxVoicePosition position = po.AddComponent<VivoxVoicePosition>();
        position.participant = participant;

        po.transform.SetParent(participant.Player.transform);

        Register(cloudID, em.EventInstance);

        VivoxTapParameters param = po.AddComponent<VivoxTapParameters>();

        OnEventAdded?.Invoke(cloudID, em.EventInstance);


    }

    public void Register(string cloudID, FMOD.Studio.EventInstance e)
    {
        Debug.Log("REGISTER TAP: " + cloudID);
        // Any existing entry is dropped first, and the new one is added only if the instance is
        // valid, so registering an invalid instance leaves no entry for that cloud ID.
        if (FmodEvents.ContainsKey(cloudID))
        {
            FmodEvents.Remove(cloudID);
        }

        if (e.isValid())
        {
            FmodEvents.Add(cloudID, e);

            if (VivoxNetworkAdapter.VivoxDebugFlag)
            {
                adapter.availableEvents.OnNext(FmodEvents);
            }
        }
    }

    public void OnDestroy()
    {
        // Unsubscribing again after OnDisable does no harm, since removing a handler that is not
        // attached does nothing.
        VivoxCore.ChannelEntered -= AddTap;
        VivoxCore.ChannelExited -= RemoveTap;
    }
}
