using System.Collections;
using Cinemachine;
using SYSALIN.Game;
using SYSALIN.Client.Player;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using Animation = SYSALIN.Game.Animation.Animation;

namespace SYSALIN.Client.UI.Tally
{
	/// <summary>
	/// End-of-match screen. Slot 0 is always the local player, and the other slots are filled in
	/// the order of results.Scores.
	/// </summary>
	public partial class TallyMenu : MonoBehaviour
	{

		[Header("Player Characters")]
		public TallyPartySlot[] TallyPartySlots; // Tally Elements in the UI, one for each character
		public PlayerCharacterCustomization[] PlayerCharacterCustmizations; // Character Customizations (player models) one for each character
		public Animator[] PlayerCharacterAnimators;
		
		[Header("Win/Fail Celebration")]
		[SerializeField]
		public string winTriggerId;
		[SerializeField]
		public string loseTriggerId;
		
		[Header("Debug Usage")]
		public CinemachineBrain CinemachineBrain;
		public EventSystem EventSystem;
		public GameResults _gameResults;

		/// <summary>
		/// Shows the ended session's results; results set for debugging in the inspector take their
		/// place.
		/// </summary>
		public void Start()
		{
			SetupPlayers(_gameResults ?? SYSALIN.GameLoopStateMachine.GameStateMachine.Instance?.GetState<SYSALIN.GameLoopStateMachine.GameStates.GSEndSession>()?.Results);
		}
		
		/// <summary>
		/// TallyPartySlots and PlayerCharacterAnimators need one entry per player in
		/// results.Scores, or the indexing throws.
		/// </summary>
		public void SetupPlayers(GameResults results = null)
		{
			// Setup Tally Slots with the User information, so it displays correclty. 
			PlayerCharacterAnimators[0].gameObject.SetActive(true);
			var localPlayer = PhotonNetwork.LocalPlayer;

			TallyPartySlots[0].SetUser(localPlayer);

			// Make Tally Party Members look like the real player. 
			var local = PlayerCharacterCustmizations[0];
			
			// Without results only the local slot is shown. No triggers are set and no speeds
			// change.
			if (results == null)
				return;
			var i = 1;
			foreach (var scorePerPlayer in results.Scores)
			{
				// Skip Setup Character if this information is the local player (the first element, index 0)
				if (scorePerPlayer.Player.ActorNumber == localPlayer.ActorNumber)
					continue;
				
				// The player must still be in the room, or the lookup by actor number throws
				// KeyNotFoundException.
				TallyPartySlots[i].SetUser(PhotonNetwork.CurrentRoom.Players[scorePerPlayer.Player.ActorNumber]);
				PlayerCharacterAnimators[i].gameObject.SetActive(true);
				i++; // increase the counter for the next element. 
			}
			local.LoadPlayerCosmetics();

			if (results.Win)
			{
				PlayerCharacterAnimators[0].SetTrigger(winTriggerId);
			}
			else
			{
				foreach (var playerCharacterAnimator in PlayerCharacterAnimators)
					playerCharacterAnimator.SetTrigger(loseTriggerId);
			}

			for (var index = 0; index < PlayerCharacterAnimators.Length; index++)
			{
				var playerCharacterAnimator = PlayerCharacterAnimators[index];
				// Staggered speeds (1.0, 1.25, 1.5, …) so the characters do not move in step.
				playerCharacterAnimator.speed = 1 + index * .25f;
				if (results.Win)
					StartCoroutine(PlayAnimationFromRandomTime(playerCharacterAnimator));
			}
		}

		/// <summary>
		/// Waits one frame, then jumps to the state named winTriggerId at a normalized time between
		/// 2.283 and 2.433.
		/// </summary>
		public IEnumerator PlayAnimationFromRandomTime(Animator animator)
		{
			yield return null;
			animator.Play(winTriggerId, 0, 2.283f + Random.Range(0f, 0.15f));
		}

		public void OnFinishClicked()
		{
			Animation.LoadGame(MenuGameState.ToLobby);
		}
	}
}
