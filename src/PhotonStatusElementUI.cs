using System.Runtime.CompilerServices;
using UnityEngine;
using FMODUnity;
using TMPro;
using SYSALIN;
using SYSALIN.Game;
using UnityEngine.UI;
using PhotonNetworking = Photon.Pun.PhotonNetwork;

public class PhotonStatusElementUI : MonoBehaviour{
	public Color disconnectedCol;
	public Color connectingCol;
	public Color connectedCol;
	public Image statusButton;
	public TextMeshProUGUI connectingText;
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update() {
		// This runs every frame. InRoom is checked first, so being in a room wins over any client
		// state.
		if(PhotonNetworking.InRoom){
			statusButton.color = connectedCol;
			// These labels come from Smart Format persistent variables and must be strings, or
			// GetString throws.
			connectingText.text = LocalizationVariables.GetString("PhotonState.Connected");
		}
		else if(PhotonNetworking.NetworkClientState == Photon.Realtime.ClientState.JoinedLobby){
			if(PhotonNetworking.NetworkClientState == Photon.Realtime.ClientState.JoinedLobby){
				statusButton.color = connectingCol;
			}
			connectingText.text = LocalizationVariables.GetString("PhotonState.Updated");
		}
		else if(PhotonNetworking.NetworkClientState == Photon.Realtime.ClientState.Joining){
			connectingText.text = LocalizationVariables.GetString("PhotonState.Updated");
			statusButton.color = connectedCol;
		}
		else{
			if(PhotonNetworking.NetworkClientState == Photon.Realtime.ClientState.ConnectingToGameServer){
				statusButton.color = connectingCol;
				connectingText.text = LocalizationVariables.GetString("PhotonState.Connecting");
			}
			else{
				statusButton.color = disconnectedCol;
				connectingText.text = LocalizationVariables.GetString("PhotonState.Updating");
			}
		}
	}
}
