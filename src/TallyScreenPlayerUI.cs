/*
 * Builds one row for each room player on team code 2 in the tally screen's player list, and drives
 * each row's speaker icon from voice events. Setup fills three dictionaries keyed by Player: the
 * speaker element, the last shown speaking flag and the block flag. SpeechDetected, SetBlockState
 * and SetSpeaking then read and update these. Blocking a player hides their speaking state and
 * sends their mute state to VivoxManager.
 */
using System.Collections.Generic;
using System.Linq;
using FMODUnity;
using Photon.Pun;
using Photon.Pun.UtilityScripts;
using Photon.Realtime;
using SYSALIN.Client.UI.Tally;
using ExitGames.Client.Photon;
using TMPro;
using UI.Core;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UIElements;

public class TallyScreenPlayerUI : MonoBehaviour
{
    public TallyMenu TallyMenu;
    public static int DebugFilledSlots = 0;
    public UIDocument Doc;

    public Dictionary<Player, VisualElement> SpeakerElements =
        new Dictionary<Player, VisualElement>();

    public Dictionary<Player, bool> BlockedStates = new Dictionary<Player, bool>();
    public Dictionary<Player, bool> PlayersSpeaking = new Dictionary<Player, bool>();

    public void Start()
    {
        Setup();
    }

    public void OnDestroy()
    {
        // Setup subscribes SpeechDetected once per tracked player, so this removes it the same
        // number of times.
        foreach (var player in SpeakerElements.Keys)
        {
            VivoxManager.OnSpeechDetectedEvent -= SpeechDetected;
        }
    }

    public void Setup()
    {
        VisualElement root = CG_Root.UIRoot;

        // Find the objective list container
        VisualElement playerList = root.Q<VisualElement>("player-list");
        if (playerList == null)
        {
            Debug.LogError(
                "No FavorScreenPlayerList found in the VisualElement UI!"
            );
            return;
        }

        // Setup must run only once per instance, because the dictionaries are never cleared and
        // Dictionary.Add throws on a player who is already present.
        playerList.Clear();
        var playerDesignRoot = Container.GetSingleton<PlayerDesignRoot>(
            "PlayerDesign"
        );

        foreach (
            var v in PhotonNetwork.CurrentRoom.Players.Where(x =>
                x.Value.GetPhotonTeam().Code == 2
            )
        )
        {
            PlayerDesign pd = playerDesignRoot.GetPlayerDesignFromPlayer(v.Value);
            var VE = playerDesignRoot.TallyScreenPlayerVisualTreeAsset.CloneTree();
            // Each row's height copies the list's flex-basis, so rows match the list's item size.
            VE.style.height = playerList.style.flexBasis;
            VE.AddToClassList("tally-player-ui");

            var nameLabel = VE.Q<Label>("player-name");
            nameLabel.text = v.Value.NickName;
            // The name is set now and set again when the user details task completes, so the label
            // shows whatever NickName holds at that point.
            v.Value.GetUserDetails().ContinueWith(x =>
            {
                nameLabel.text = v.Value.NickName;
            });

            VisualElement speaker = VE.Q<VisualElement>("speaker");
            speaker.AddToClassList("speaker-off");

            // The row is marked dead only when the player's character is present and recorded as
            // dead.
            bool playerIsDead = SYSALIN.Game.Player.Player.GetByActorId(v.Value.ActorNumber)?.IsDead == true;
            if (playerIsDead)
                VE.AddToClassList("tally-player-dead");

            playerList.Add(VE);
            // places a Player's VisualElement into Dictionary alongside the corresponding Player so they're easily accessible later
            SpeakerElements.Add(v.Value, speaker);
            PlayersSpeaking.Add(v.Value, false);
            BlockedStates.Add(v.Value, false);
        }

        // With one subscription per player, SpeechDetected runs several times per event when
        // several players are listed. Its state check makes each repeat with the same flag do
        // nothing.
        foreach (var player in SpeakerElements.Keys)
        {
            VivoxManager.OnSpeechDetectedEvent += SpeechDetected;
        }
    }

    public void SetBlockState(Player player, bool blocked)
    {
        print("blocking state for " + player.NickName + " to " + blocked);
        BlockedStates[player] = blocked;
        if (VivoxManager.Instance != null)
        {
            // The shown speaking state is the remembered flag masked by the block. Blocking a
            // speaking player turns the icon off and sets the flag to false. Unblocking leaves the
            // icon off until the next speech event.
            SetSpeaking(player, PlayersSpeaking[player] == true && blocked == false);
        }
    }

    public void SpeechDetected(string cloudID, bool isSpeaking)
    {
        // Voice events carry a cloud ID, so the room player is found by matching CloudId. An ID
        // that matches no room player is ignored.
        var player = PhotonNetwork.CurrentRoom.Players.Values.FirstOrDefault(x =>
            x.CloudId() == cloudID
        );
        if (player == null)
            return;

        // only perform speaking if a) player isn't currently speaking already or b) player's speaking state is true
        // new code also only lets you speak if you're not blocked
        if (PlayersSpeaking[player] != isSpeaking)
        {
            // While a player is blocked, only a switch to not speaking is applied. A blocked
            // player who starts talking keeps the off icon and a false flag.
            if (BlockedStates[player] == false || isSpeaking  == false)
            {
            // ClearClassList removes every class, including any that came from the asset, before
            // the single speaker class is added.
            SpeakerElements[player].ClearClassList();
            SpeakerElements[player]
                .AddToClassList(isSpeaking ? "speaker-on" : "speaker-off");
            PlayersSpeaking[player] = isSpeaking;
            }
        }
    }

    /// <summary>
    /// Vivox is told the current blocked state on every call, even when the speaking flag already
    /// matches.
    /// </summary>
    public void SetSpeaking(Player player, bool isSpeaking)
    {
        if (PlayersSpeaking[player] != isSpeaking)
        {
            SpeakerElements[player].ClearClassList();
            SpeakerElements[player]
                .AddToClassList(isSpeaking ? "speaker-on" : "speaker-off");
            PlayersSpeaking[player] = isSpeaking;
        }
        VivoxManager.Instance.LocallySetMutedOrUnmutedIndividualPlayer(
            player.CloudId(),
            BlockedStates[player]
        );
    }
}
