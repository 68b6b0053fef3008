/*
 * Stores the game's settings values as plain serializable fields, grouped into general and
 * interface, input, display and graphics, audio, and voice settings. Choices and toggles are ints,
 * while scales, sensitivities and volumes are floats. The upscaler kind and the audio input and
 * output devices are strings.
 */
using System;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Settings collection and configuration of all the Game Settings
/// These settings are modified in the Game Settings service, which will create a 
/// mirrored object of non-serialized ISettings on application wide session start.
/// </summary>
[Serializable]
public partial class SettingsModel {
	public int JoinModdedGames;
	/// <summary>
	/// The one float among the interface settings; the rest of this group are ints.
	/// </summary>
	public float MarkerSizeMultiplier;
	public int ShowHints;
	public int DynamicSpacecraftMarkers;
	public int ShowUrgencyMarkers;
	public int ShowKeybindLayout;
	public int ShowPlayerNames;
	public int ShowKeybinds;
	public int ShowExtendedInformation;
	public int HUDAspectRatio;
	public int KeepMouseOnGameWindow;
	public int KeyboardUINavigation;
	public int HostPublicGame;
	public int EnableCrossPlay;
	public int WordCensoring;
	public int LocaleName;
	public int Subtitles;
	public int AnonymousDataCollection;

	public int InvertMouse;
	public float MouseSensitivity;
	public int AimAssist;
	public int AimAssistType;
	public int GamepadInvertLook;
	/// <summary>
	/// Gamepad look has three tuned sets, general, pilot and turret, each with its own sensitivity,
	/// curve and deadzone.
	/// </summary>
	public float GamepadMouseSensitivity;
	public float GamepadSensitivity;
	public float GamepadSensitivityCurve;
	public float GamepadDeadzone;
	public float GamepadSensitivityPilot;
	public float GamepadSensitivityCurvePilot;
	public float GamepadDeadzonePilot;
	public float GamepadSensitivityTurret;
	public float GamepadSensitivityCurveTurret;
	public float GamepadDeadzoneTurret;
	public int SettingsPreset;
	public int VSync;
	public int ScreenMode;
	public int Monitor;
	public int TargetFramerate;
	/// <summary>
	/// Resolution as width and height, with the refresh rate split into a numerator and a
	/// denominator, so that a rate that is not a whole number is stored exactly.
	/// </summary>
	public int ScreenWidth;
	public int ScreenHeight;
	public int ScreenRefreshNum;
	public int ScreenRefreshDen;
	public int EnvironmentQuality;
	public float Brightness;
	public float DynamicTextSize;
	public int Fov;
	public int CameraShake;
	public int HeadBobbing;
	public int Ssao;
	public int AntiAlias;
	public int ModelDetail;
	public int TextureQuality;
	public int FilmGrain;
	public int Bloom;
	public int DepthOfField;
	public int ChromaticAberration;
	public int VolumetricRendering;
	public int ShadowQuality;
	public int VfxQuality;
	public int MotionBlur;
	/// <summary>
	/// The upscaler kind is a string, while its quality is an int.
	/// </summary>
	public string UpscaleKind;
	public int UpscaleQuality;

	/// <summary>
	/// One float volume per audio channel, from master down to voice chat.
	/// </summary>
	public float MasterVolume;
	public float SfxVolume;
	public float MissionSpeechVolume;
	public float PlayerEmotesVolume;
	public float MusicVolume;
	public float AmbienceVolume;
	public float VoiceChatVolume;

	public int ImmersiveEffectIntensity;

	/// <summary>
	/// Voice chat options; the input and output devices are strings.
	/// </summary>
	public int VoipActivation;
	public int MisophoniaMode;
	public int VivoxToFmod;
	public string InputDevice;
	public string OutputDevice;
	public int MicrophoneMute;
}
