using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using Photon.Pun;
using TMPro;
using UnityEngine.UI;
using PEvent = ExitGames.Client.Photon.EventData;
using Logger = DemiLib.Logger;
using PlayFab;
using PlayFab.ClientModels;

public class PhotonRoomList : MonoBehaviour{
}
public class UserInvitePopup : MonoBehaviour{
	#region UI
	public TextMeshProUGUI userName;
	public Image userPicture;
	public Button accept;
	public Button ignore;
	#endregion
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start(){
		CheckEndUserAgreement();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy() {
		// Cursor control is handed back whenever the popup is destroyed.
		ReleaseCursorControlInGame();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PopulateUI(string userId){
		// Only the display name and avatar URL are requested. Other profile fields come back
		// empty.
		var req = new GetPlayerProfileRequest(){
			PlayFabId = userId,
			ProfileConstraints = new PlayerProfileViewConstraints(){
				ShowDisplayName = true,
				ShowAvatarUrl = true,
			}
		};
		PlayFabClientAPI.GetPlayerProfile(req,
			results => {
				// The buttons appear only after the profile loads, so an invite cannot be answered
				// before the sender is shown.
				accept.gameObject.SetActive(true);
				ignore.gameObject.SetActive(true);
				userName.text = results.PlayerProfile.DisplayName;
				Texture2D texture = new Texture2D(0, 0);
				HttpFile.GetImageTexture(results.PlayerProfile.AvatarUrl, texture);
				userPicture.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			},
			error => {
				Logger.LogE($"{error.GenerateErrorReport()}");
			}
		);
	}
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ForceCursorControlInGame() {
		MenuGroup.Instance._forceDisableCursor = false;
		MenuGroup.Instance.UpdateCursorLockState();
		MenuGroup.Instance.UpdateCursorVisible();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ReleaseCursorControlInGame() {
		MenuGroup.Instance._forceDisableCursor = true;
		MenuGroup.Instance.UpdateCursorLockState();
		MenuGroup.Instance.UpdateCursorVisible();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CheckEndUserAgreement(){
		// Once the accepted agreement version is current, the popup never shows.
		if(CGPlayerPrefs.User.Persistent.lastAcceptedUserAgreement >= Changelog.rawVersion)
			return;

		// The popup is shown at most once per version, even if it is not accepted.
		if(CGPlayerPrefs.User.Persistent.hasShownEutaPopup < (int)Changelog.rawVersion){
			MainMenu.OpenPopup(PopupName.ClosedAlphaEUA);

			CGPlayerPrefs.User.Persistent.hasShownEutaPopup = (int)Changelog.rawVersion;
			// Saved immediately so a restart does not show it again.
			Save.PlayerPreferences();
		}
		return;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void QuitGame() {
		Application.Quit();
	}
}
