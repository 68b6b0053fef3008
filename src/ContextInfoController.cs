/*
 * Waits until the GameLoopController singleton is ready, then follows game-loop state changes. The
 * first change into RoundActiveState subscribes to the interaction controller's mode changes,
 * whose handler only logs the mode. OnDestroy clears that subscription.
 */
using System.Collections;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.GameLoopStateMachine;
using UI.Core;
using UnityEngine;
using SYSALIN.Network;
using UnityEngine.Localization;

public class ContextInfoController : ToolClasses.Singleton<ContextInfoController>
{
	public static TooltipBaseVE SharedContextInfoVe;

	[SerializeField] public LocalizedStringTable LocalizationData;

	public AutoUnsubscribeCollection _listeners;
	public bool _initialized;

	public IEnumerator Start()
	{
		while (!ToolClasses.Singleton<GameLoopController>.IsReady())
		{
			yield return null;
		}
		
		GameLoopController.GameLoopSM.OnStateChanged.Subscribe(OnGameStateChanged);
	}

	public void OnGameStateChanged(IState oldState, IState newState)
	{
		// _initialized stops later round starts from subscribing to mode changes a second time.
		if (newState is RoundActiveState && !_initialized)
		{
			Init();
		}
	}

	public void Init()
	{
		_listeners ??= new();
		_listeners.Subscribe(InteractionController.SharedInstance.InteractModeChanged, ModeChanged);
		_initialized = true;
	}

	public void ModeChanged(InteractionMode mode)
	{
		switch (mode)
		{
			case InteractionMode.Gamepad:
				Debug.Log("GamePad");
				break;
			case InteractionMode.MouseKeyboard:
				Debug.Log("MouseKeyboard");
				break;
		}
	}

	public void OnDestroy()
	{
		_listeners?.Clear();
	}
}
