/*
 * Holds the clonetube UI's event channels in one lazily created shared instance. Reset drops it,
 * so the next Instance access makes new, empty channels.
 */
using SYSALIN.Network;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Assertions;
using Gameplay.Utilities;

public class ClonetubeUIEvents
{
	public static ClonetubeUIEvents _instance;

	public Channel<bool> OnLocalOccupantChanged = new();
	public Channel<float> OnLocalPlayerEntered = new();
	public Channel<float> OnLocalPlayerHealthMeterUpdated = new();
	public Channel<int> OnEfficiencyUpdated = new();
	public Channel<List<FloatModifier>> OnModifiersUpdated = new();

	public static ClonetubeUIEvents Instance
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get => _instance ??= new();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Reset() => _instance = null;
}
