/*
 * Base class for a networked sector twist that moves between Idle, Warning and Active states. The
 * Photon owner sends the state and sun direction, and receivers apply them; FixedUpdate runs the
 * subclass hook UpdateConstantTwist only while Active. A global restart event from
 * SectorTwistManager drives the interval step: from Warning it activates the twist and fades in
 * fog and ambience, and from Idle it calls the subclass RunEffect. Listeners such as post effects
 * subscribe to the public Action fields, and IntervalSettings groups the timing values.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;
using UnityEngine.VFX;
using Client.Player.Interactions;
using DG.Tweening;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    public abstract partial class SectorTwist : MonoBehaviourPun, ISelfReferencingResourceAsset, IPunInstantiateMagicCallback, IPunObservable
    {
        /// <summary>
        /// Plain delegate fields, so subscribers use += and -= and any holder can invoke them.
        /// </summary>
        public Action<SectorTwist> OnWarningState;
        public Action<SectorTwist> OnIntervalEffectStarted;
        public Action<SectorTwist> OnEffectApplied;
        public Action<SectorTwist> OnIntervalEffectEnded;
        public Action<SectorTwist> OnSectorTwistDisabled;

        [SerializeField]
        public GUIDUnion assetGuid;

        [SerializeField]
        public Occurence occurence;

        [SerializeField]
        public IntervalSettings intervalSettings;
        public bool UseVolumetric;
        public float FadeInDuration;
        public float FadeOutDuration;
        public VolumetricSettings VolumetricSettings;

        [SerializeField]
        public ContextInfo TwistInfo;
        [SerializeField]
        public ContextInfo TwistWarning;
        
        [Audio.SpeakerEvent]
        [SerializeField]
        public string warningVoice;

        /// <summary>
        /// Sent to remote clients in OnPhotonSerializeView.
        /// </summary>
        public Vector3 _sunDirection;
        public bool _isInitialized;
        [NonSerialized]
        public int _nextStageTimestamp = 0;

        /// <summary>
        /// Drives FixedUpdate and UpdateIntervalTwist; on remote clients it follows the owner's
        /// stream.
        /// </summary>
        public TwistState _currentState   = TwistState.Idle;

        public GUIDUnion ContainerGuid { get; set; }
        public Occurence Occurence => occurence;
        public float WarningTime => this.intervalSettings.warningTime;
        /// <summary>
        /// Time left until the parent DestroyIfNot timestamp as minutes:seconds; a timestamp 95 s
        /// ahead of PhotonNetwork.Time shows 01:35.
        /// </summary>
        public string NextTwistTime => TimeSpan.FromSeconds(GetComponentInParent<DestroyIfNot>().comparisonGuid.timestamp - PhotonNetwork.Time).ToString(@"mm\:ss");
      
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Initialized(bool startActive)
        {
            // Only stores startActive in _isInitialized; no other state changes.
            this._isInitialized = startActive;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetNormalizedPlayerCount()
        {
            // Scales by 0.1 without a clamp: 4 players give 0.4 and 12 give 1.2; needs a current
            // room.
            return PhotonNetwork.CurrentRoom.PlayerCount * 0.1f;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void OnEnable()
        {
            // Subscribed only while enabled, so disabled twists ignore a global restart.
            SectorTwistManager.OnGlobalSectorTwistRestart += UpdateIntervalTwist;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void OnDisable()
        {
            SectorTwistManager.OnGlobalSectorTwistRestart -= UpdateIntervalTwist;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FixedUpdate()
        {
            // Idle and Warning do nothing per physics step; only Active runs the subclass's
            // continuous behaviour.
            switch (_currentState)
            {
                case TwistState.Idle:
                    break;
                case TwistState.Warning:
                    break;
                case TwistState.Active:
                    UpdateConstantTwist();
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // The write order must match the read order below: state as an int, then sun
                // direction.
                stream.SendNext((int)_currentState);
                stream.SendNext(_sunDirection);
            }
            else
            {
                var receivedState = (TwistState)(int)stream.ReceiveNext();
                var sunDirection = (Vector3)stream.ReceiveNext();

                // SetState only assigns the field, so receivers skip the fades and ambience that
                // RunEffectWarning starts on the sending side.
                if(_currentState != receivedState)
                    SetState(receivedState);
                if(_sunDirection != sunDirection)
                    _sunDirection = sunDirection;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateIntervalTwist()
        {
            // Active has no case, so a restart while Active only fires the callbacks below.
            switch (_currentState)
            {
                case TwistState.Warning:
                    RunEffectWarning();
                    break;
                case TwistState.Idle:
                    RunEffect();
                    break;
            }
            
            // Both callbacks fire back to back on every restart, in any state.
            if(OnIntervalEffectStarted != null)
                OnIntervalEffectStarted(this);
            if (OnIntervalEffectEnded != null)
                OnIntervalEffectEnded(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetState(TwistState state)
        {
            _currentState = state;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdateConstantTwist()
        {
            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void RunEffect()
        {
            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        // Triggering this via Inspector will not sync all values over network.
        public void FadeInVolumetrics()
        {
            // Fades in VolumetricSettings over FadeInDuration on a 0-to-1 ease-in-out curve,
            // passing the subclass's noise direction.
            VolumetricFogTransitionManager.FadeIn(VolumetricSettings, 0, 7, this.FadeInDuration, AnimationCurve.EaseInOut(0,0,1,1), GetVolumetricNoiseDirection());
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        // Triggering this via Inspector will not sync all values over network.
        public void FadeOutVolumetrics()
        {
            // Mirrors the fade-in, with the curve running from 1 down to 0 over FadeOutDuration.
            VolumetricFogTransitionManager.FadeOut(this.FadeOutDuration, AnimationCurve.EaseInOut(0,1,1,0));
        }

     
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RunEffectWarning()
        {
            // The state changes before the fades, so the next FixedUpdate runs UpdateConstantTwist
            // and the owner's next sync sends Active.
            this.SetState(TwistState.Active);
            
            FadeInVolumetrics();
            // Sets the ambience calamity level to 1 over the same duration as the fog fade.
            Audio.CalamityAmbienceController.SetCalamity(this, 1f, FadeInDuration);
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Vector3 GetVolumetricNoiseDirection()
        {
           // Default passed to FadeIn; subclasses may override it.
           return Vector3.one;
        }

        #region Sector Twist Debug
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DebugRunEffect()
        {
            // Fires the warning callback and then the effect directly, without changing state or
            // waiting for a restart.
            OnWarningState?.Invoke(this);
            RunEffect();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DebugSkipToWarning()
        {
            // Puts the parent timestamp one second ahead of network time, so NextTwistTime reads
            // 00:01.
            GetComponentInParent<DestroyIfNot>().comparisonGuid.timestamp = PhotonNetwork.Time + 1;
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            // Only the owning client's instance registers with its manager.
            if (!this.photonView.IsMine)
                return;

            SectorTwistManager.Instance.AddSectorTwist(this);
        }
    }

    [Serializable]
    public struct IntervalSettings
    {
        /// <summary>
        /// FormerlySerializedAs lets values saved under the old names load into the renamed fields.
        /// </summary>
        [FormerlySerializedAs("duration")] [Tooltip("Pause, duration (in seconds), between re-triggering Twist.")]
        public float RestartInterval;
        [FormerlySerializedAs("durationJitter")]
        public float RestartIntervalJitter;
        public float TwistDuration;
        public float warningTime;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IntervalSettings(float restartInterval, float restartIntervalJitter, float warningTime, float twistDuration)
        {
            RestartInterval = restartInterval;
            RestartIntervalJitter = restartIntervalJitter;
            this.warningTime = warningTime;
            
            this.TwistDuration = twistDuration;
        }

        /// <summary>
        /// Arguments are restartInterval, jitter, warningTime and twistDuration: a 10 s restart, no
        /// jitter, a 3 s warning and a 7 s twist.
        /// </summary>
        public static IntervalSettings Default => new IntervalSettings(10, 0, 3, 7);
    }
}
