/*
 * Drives the bulletin broadcast and keeps the news choice the same across a Photon room. The
 * master client publishes its seed under the room property BNS; a client with no news yet adopts
 * that seed and builds its list through the supplier. The supplier's completion callback lets the
 * master start playback on every client by RPC. Playback steps through each entry's speaker
 * events. StartVoiceCallback refreshes the visuals and either plays the next event or, after the
 * last one, enables the clicker and moves to the next entry, wrapping when loop is set and ending
 * otherwise.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Client.Ship.Interactions;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace Code.UI.BulletinNews
{
    public class BulletinManager : MonoBehaviourPun, IInRoomCallbacks
    {
	    public Action OnNewsViewed;
	    
	    [SerializeField]
	    public ClickerInteractable clicker;

        [SerializeField] public BulletinVoiceController voiceController;
        [SerializeField] public BulletinSubtitles subtitles;
        [SerializeField] public BulletinHeadlineAnimator headlineAnimator;
        [SerializeField] public BulletinImageAnimator imageAnimator;
        [SerializeField] public BulletinNewsSupplier newsSupplier;
        [SerializeField] public BulletinSoundEffect soundEffect;
        [SerializeField] public BulletinNewsCastAnimator newsCastAnimator;

        [SerializeField] public float delayBetweenNews = 1f;
        [SerializeField] public bool loop;
        [SerializeField] public bool autoStart;

        public List<BulletinNewsEntry> news => this.newsSupplier.newsEntries;
        public int currentNewsIndex;
        /// <summary>
        /// Which speaker event of the current entry plays next; it is reset to 0 for each new
        /// entry.
        /// </summary>
        public int newsSubSpeakerIndex;
        public bool isPlaying;
        /// <summary>
        /// Shared random seed, which reaches the supplier through the BNS room property.
        /// </summary>
        public int seed;

        public void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        public void OnDisable() => PhotonNetwork.RemoveCallbackTarget(this);
        public void InitializeNewsSupplier()
        {
            this.newsSupplier.Init(this.OnNewsSupplied, this.seed);
        }

        void IInRoomCallbacks.OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
            // The NewsAvailable check stops a seed that arrives after the list was built from
            // regenerating it; Init also returns early in that case.
            if (propertiesThatChanged.TryGetValue("BNS", out var value) && !this.newsSupplier.NewsAvailable)
            {
                Debug.Log($"Setting news seed. Old == {this.seed}. New val == {value}");
                this.seed = (int) value;
                // Copies the changed properties, BNS included, onto the local player; the master's
                // OnPlayerPropertiesUpdate reacts by republishing its own seed.
                PhotonNetwork.LocalPlayer.SetCustomProperties(propertiesThatChanged);
                this.InitializeNewsSupplier();
            }
        }

        /// <summary>
        /// The master republishes its seed whenever the membership or the master changes, so late
        /// joiners and a new master find BNS set to the master's value.
        /// </summary>
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            if (PhotonNetwork.IsMasterClient)
                PhotonNetwork.CurrentRoom.SetCustomProperties(
                    new ExitGames.Client.Photon.Hashtable {{"BNS", this.seed}});
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
            if (PhotonNetwork.IsMasterClient)
                PhotonNetwork.CurrentRoom.SetCustomProperties(
                    new ExitGames.Client.Photon.Hashtable {{"BNS", this.seed}});
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
        {
            if (!PhotonNetwork.IsMasterClient)
                return;
            if (changedProps.TryGetValue("BNS", out var _))
                PhotonNetwork.CurrentRoom.SetCustomProperties(
                    new ExitGames.Client.Photon.Hashtable {{"BNS", this.seed}});
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
            if (PhotonNetwork.IsMasterClient)
                PhotonNetwork.CurrentRoom.SetCustomProperties(
                    new ExitGames.Client.Photon.Hashtable {{"BNS", this.seed}});
        }

        public void TryActivateCompositeNews()
        {
            PostGameManager.Instance.TryActivateNode(CompositeNewsFeedback.BulletinNode);
        }

        [PunRPC]
        public void NotifyPlayNews()
        {
            this.isPlaying = true;
            // Starts from the stored indices, so a repeated call resumes from where playback is
            // rather than restarting.
            this.PlayNextNewsChange(this.currentNewsIndex, this.newsSubSpeakerIndex);
        }

        public void OnNewsSupplied()
        {
            // Only the master issues the RPC, so each client starts once; RpcTarget.All includes
            // the master itself.
            if (this.autoStart && PhotonNetwork.IsMasterClient)
                photonView.RPC(nameof(NotifyPlayNews), RpcTarget.All);
        }
        
        public void PlayNextNewsChange(int newsIndex, int newsSubSpeakerIndex)
        {
            // With 3 entries, index 3 takes this branch: isPlaying goes false and the post-game
            // manager's reset coroutine is started.
            if (newsIndex >= this.news.Count) //All news has been played and thus we are done.
            {
                Debug.Log("Ending broadcast!");
                StartCoroutine(PostGameManager.Instance.ResetNewsAfterTime(1));
                this.EndNewsFeed();
            }
            else
                this.PlayNextVoiceMessage(this.news[newsIndex]);
        }

        public void PlayNextVoiceMessage(BulletinNewsEntry entry)
        {
            this.soundEffect.UpdateSound(entry);
            // The subtitles and the voice both read the field newsSubSpeakerIndex, not the
            // parameter passed to PlayNextNewsChange.
            this.subtitles.UpdateSubtitles(entry.SpeakerEvents[this.newsSubSpeakerIndex]);
            
            var callback = voiceController.GetCallback(this.StartVoiceCallback);
            
            // A non-empty callback key from the voice controller routes completion to
            // StartVoiceCallback; otherwise the event plays with no callback registered here.
            if (!string.IsNullOrEmpty(callback))
                this.voiceController.Play(entry.SpeakerEvents[this.newsSubSpeakerIndex], callback);
            else
                this.voiceController.Play(entry.SpeakerEvents[this.newsSubSpeakerIndex]);
        }

        public void StartVoiceCallback(string voiceKey)
        {
            var currentEntry = this.news[this.currentNewsIndex];
            // Advanced before the visuals update, so the comparison below decides whether another
            // speaker event of this entry remains; the visuals refresh on every event.
            ++this.newsSubSpeakerIndex;

            this.newsCastAnimator.UpdateCast(currentEntry);
            this.headlineAnimator.UpdateHeadline(currentEntry);
            this.imageAnimator.UpdateImage(currentEntry);
            
            if (this.newsSubSpeakerIndex < currentEntry.SpeakerEvents.Length)
                this.PlayNextVoiceMessage(currentEntry);
            else
                this.OnNewsAnchorVoiceCompleted();
        }

        public void OnNewsAnchorVoiceCompleted()
        {
            this.clicker.EnableClicker();
            this.PlayNextNewsRequestDelayed();
        }

        public void EndNewsFeed()
        {
            this.isPlaying = false;
        }

        /// <summary>
        /// Advances at once to the next entry, resets the speaker index, and hides the subtitles
        /// and the headline. With loop set, passing the last entry wraps the index to 0, so the end
        /// branch of PlayNextNewsChange is not reached from here.
        /// </summary>
        public void PlayNextNewsRequestDelayed()
        {
            ++this.currentNewsIndex;
            this.newsSubSpeakerIndex = 0;

            this.subtitles.Hide();
            this.headlineAnimator.Hide();

            if (this.currentNewsIndex >= this.news.Count && this.loop)
                this.currentNewsIndex = 0;

            this.PlayNextNewsChange(this.currentNewsIndex, this.newsSubSpeakerIndex);
        }
    }
}
