/*
 * Binds the PushToTalk input action to voice chat. Start is a coroutine that waits for the player
 * input actions before subscribing Mute to the action's started phase and Unmute to its canceled
 * phase. Mute and Unmute pass the local player's object to PlayerVoiceChat.Mute with true or
 * false, raise the MicrophoneMuted event with the same flag and report the pressed state to the
 * active VoIP service. OnDestroy disables the action, unsubscribes and leaves the VoIP channels.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using Opsive.Shared.Events;
using UnityEngine;
using UnityEngine.InputSystem;

public class PushToTalk : MonoBehaviour, IInputActionMapRequest
{
	public InputActionReferences InputActionReferences
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
    }

	#region MonoBehaviour
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator Start()
    {
        // If the InputManager or its PlayerInput is missing when Start runs, the handlers are
        // never subscribed.
        if (InputManager.Instance && InputManager.Instance.PlayerInput)
        {
            yield return new WaitUntil(() => InputManager.Instance.PlayerInput.actions != null);

            InputActionAsset input = InputManager.Instance.PlayerInput.actions;
            
                // started fires when the press begins and canceled when it is released.
                input["PushToTalk"].started += Mute;
                input["PushToTalk"].canceled += Unmute;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        // Channels are left only when input is still available, because that step sits inside this
        // guard.
        if (InputManager.Instance && InputManager.Instance.PlayerInput && InputManager.Instance.PlayerInput.actions != null)
        {
            InputActionAsset input = InputManager.Instance.PlayerInput.actions;

            input["PushToTalk"].Disable();
            input["PushToTalk"].started -= Mute;
            input["PushToTalk"].canceled -= Unmute;
            input["PushToTalk"].performed -= Unmute;

            if (VoipService.Instance != null)
            {
                VoipService.Instance.LeaveChannels();
            }
        }
    }
    #endregion

    #region Events

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Mute(InputAction.CallbackContext obj)
    {
        // A missing player or player object only logs an error; the VoIP service is still told the
        // pressed state below.
        if (LocalPlayer.Manager != null)
        {
            if (LocalPlayer.Manager.GameObject != null)
            {
                PlayerVoiceChat.Mute(LocalPlayer.Manager.GameObject, true);
                OpsiveService.Events.Execute("MicrophoneMuted", LocalPlayer.Manager.GameObject, true);
            }
            else
            {
                Debug.LogError("LocalPlayer.Manager.GameObject is null");
            }
        }
        else
        {
            Debug.LogError("LocalPlayer.Manager is null");
        }

        // The null-conditional skips the call when no VoIP service is set.
        VoipService.Instance?.PushToTalkPressed(true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Unmute(InputAction.CallbackContext obj)
    {
        if (LocalPlayer.Manager != null)
        {
            if (LocalPlayer.Manager.GameObject != null)
            {
                PlayerVoiceChat.Mute(LocalPlayer.Manager.GameObject, false);
                OpsiveService.Events.Execute("MicrophoneMuted", LocalPlayer.Manager.GameObject, false);
            }
            else
            {
                Debug.LogError("LocalPlayer.Manager.GameObject is null");
            }
        }
        else
        {
            Debug.LogError("LocalPlayer.Manager is null");
        }

        VoipService.Instance?.PushToTalkPressed(false);
    }
    #endregion
}
