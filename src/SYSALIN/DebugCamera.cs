/*
 * Drives a free-flying debug camera through a Cinemachine virtual camera. Each Update smooths
 * mouse and movement input over a few frames, adds it to stored look angles, moves the camera in
 * its own frame, and then applies a roll bank on top. Update also eases the player's torch between
 * two local positions depending on engine speed. It tracks which room the camera is in and caches
 * that room's up vector. The on-screen controls write exposure and depth-of-field values, and each
 * GUI pass pushes them to controllers on the virtual camera object. With no virtual camera
 * assigned, Update and OnExit return at once and OnGUI shows only a notice.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.VFX;
using UnityEngine.Rendering.HighDefinition;
using Sirenix.OdinInspector;
using Cinemachine;
using SYSALIN.Client.Player;
using Gameplay.Atmosphere;
using ResourceAssets;
using SYSALIN.Utils;

namespace SYSALIN {
public partial class DebugCamera : IDebug, SYSALIN.Input.IInputActionMapRequest
{
	#region Enums
	public enum ToggleRollAndExposure
	{
		ROLL,
		EXPOSURE
	}

	public enum ToggleFOVAndEngineSpeed
	{
		FOV,
		ENGINE_SPEED
	}

	public enum ToggleAnchorModes
	{
		NORMAL,
		ORBITAL,
		ORIENTED,
	}
	#endregion//Enums

	#region Private Classes
	/// <summary>
	/// Holds shadow-filter values for a light. ApplyTo copies all four onto the light's HDRP
	/// additional data component, so the light must carry that component.
	/// </summary>
	public class LightSettings
	{
		public int blockerSampleCount;
		public int filterSampleCount;
		public float minFilterSize;
		public float angularDiameter;

		public void ApplyTo(Light light)
		{
			light.GetComponent<HDAdditionalLightData>().blockerSampleCount = blockerSampleCount;
			light.GetComponent<HDAdditionalLightData>().filterSampleCount = filterSampleCount;
			light.GetComponent<HDAdditionalLightData>().minFilterSize = minFilterSize;
			light.GetComponent<HDAdditionalLightData>().angularDiameter = angularDiameter;
		}

		/// <summary>
		/// Builds settings with 20 blocker samples, 16 filter samples and a minimum filter size of
		/// 10. angularDiameter keeps its default of 0 and is applied as 0.
		/// </summary>
		public static void SetHighSettings(Light light)
		{
			LightSettings settings = new LightSettings();
			settings.blockerSampleCount = 20;
			settings.filterSampleCount = 16;
			settings.minFilterSize = 10f;

			settings.ApplyTo(light);
		}
	}
	#endregion//Private Classes

	#region Public Properties
	public string MenuName => "Free Camera";
	/// <summary>
	/// OnGUI uses this to choose between drawing the controls and drawing a placeholder label.
	/// </summary>
	public bool HasMarketingCamera => _virtualCamera != null;
	#endregion//Public Properties
	#region Static Public Variables
	/// <summary>
	/// Static, so every DebugCamera instance shares this choice; SetSunSettingsCinematic branches
	/// on it.
	/// </summary>
	static public bool USING_HIGH_SETTINGS_FOR_SUN = false;
	/// <summary>
	/// Static flag read by ApplyGamepadControlTarget and flipped by a checkbox in OnGUI.
	/// </summary>
	static public bool _gamepadControlPlayer = false;
	#endregion//Static Public Variables

	#region Public Variables
	public CinemachineVirtualCamera _virtualCamera = null;
	public float _cameraSpeed;
	public ToggleFOVAndEngineSpeed _toggleFovEngSpd;
	public ToggleRollAndExposure _toggleRollExp;
	public Vector3 _currentUpAlignmentVec;
	public Vector3 _upAlignmentVec;
	/// <summary>
	/// Used as the per-second rate of the torch position lerp in Update. At 1.0 and 60 fps, each
	/// frame closes about 1/60 of the remaining gap.
	/// </summary>
	public float _upAlignSpeed = 1.0f;
	public RoomPoint _roomPoint;

	public LightSettings _gameSunSettings;

	/// <summary>
	/// Running totals that Update adds the smoothed input to each frame. The z component is forced
	/// to 0 every frame, so roll comes only from _rollValue.
	/// </summary>
	public Vector3 _cameraLookEulers;
	public float _pitchValue;
	public float _yawValue;
	public float _rollValue;
	/// <summary>
	/// Normalised 0..1 exposure, set by the slider and pushed to the exposure controller by
	/// UpdateExposure.
	/// </summary>
	public float _exposureValue01 = .5f;
	public bool _invertPitch = false;

	public bool _useDof = false;
	public float _dofValue = 1.0f;

	public DebugMenu _debugMenu;
	public DebugInputActions _debugInput;

	public IResourceAssetContainer targetContainer;
	public PlayerCharacterCustomization targetDebugChar;
	public string searchFilter;
	public Vector2 containerScrollPosition;

	/// <summary>
	/// Five-frame smoothing of raw look input; Update reads the result back through
	/// smoothedReadout.
	/// </summary>
	public SmoothingQueueVector3 rotationInput = new SmoothingQueueVector3(5);
	public SmoothingQueueVector3 translationInput = new SmoothingQueueVector3(5);
	public int SmoothingFrames = 5;
	#endregion//Public Variables

	/// <summary>
	/// Stores the menu and input sources for later calls and refreshes the local player's loadout
	/// container with an empty filter string. It also records the local character, which
	/// ApplyGamepadControlTarget later changes.
	/// </summary>
	public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput)
	{
		_debugMenu = debugMenu;
		_debugInput = debugInput;

		targetContainer = Game.Player.Loadout.AsContainer();
		targetContainer.UpdateEntries("");
		targetDebugChar = ReferenceRegistry.WorldManager.LocalPlayer.Character;
	}

	/// <summary>
	/// Stops the player first. Only when gamepad control is chosen does it make the character's
	/// rigidbody non-kinematic and restart movement; otherwise the player stays stopped.
	/// </summary>
	public void ApplyGamepadControlTarget() {
		Game.Player.StopMoving(false);

		if(_gamepadControlPlayer) {
			targetDebugChar.GetComponent<Rigidbody>().isKinematic = false;
			Game.Player.StartMoving();
		}
    }

	public void Update()
	{
		// Returning here also skips the torch update, not just the camera work.
		if(_virtualCamera == null)
			return;

		// Update Torch
		float currentEngineSpeed = Game.Player.CurrentEngineSpeed;
		// The torch is raised and lit only below engine speed 5 in the listed scenes. For example,
		// at speed 3 in a listed scene it eases up; at speed 5 or more it drops and its light goes
		// off.
		bool showTorch = currentEngineSpeed < 5 && EnabledInActiveScene(SceneLoadManager.CurrentScene);
		if(showTorch) {
			// A lerp with t = speed × deltaTime eases exponentially: each frame covers a fraction
			// of the remaining distance instead of arriving at a fixed time.
			Game.Player.SpeedBasedTorchLocation.localPosition = Vector3.Lerp(Game.Player.SpeedBasedTorchLocation.localPosition, Game.Player.TorchSpeed01Locations.up, _upAlignSpeed * Time.deltaTime);
			Game.Player.TorchModel.LocalGlobalLightEnabled = true;
        } else {
			Game.Player.SpeedBasedTorchLocation.localPosition = Vector3.Lerp(Game.Player.SpeedBasedTorchLocation.localPosition, Game.Player.TorchSpeed01Locations.down, _upAlignSpeed * Time.deltaTime);
			Game.Player.TorchModel.LocalGlobalLightEnabled = false;
			// Rotation eases back to identity at a rate of 15 per second, which is about a quarter
			// of the remaining gap per frame at 60 fps.
			Game.Player.TorchModel.transform.localRotation = Quaternion.Lerp(Game.Player.TorchModel.transform.localRotation, Quaternion.identity, 15 * Time.deltaTime);
		}

		// Update Camera Position
		{
			Vector3 vec2 = new Vector3(
				_debugInput.MouseMovement.x,
				_debugInput.MouseMovement.y,
				0
			);
			rotationInput.RecordNewValue(vec2);

			// Roll is applied about the Z axis here, as a local bank on top of the look angles.
			Quaternion bankRotation = Quaternion.Euler(0, 0, _rollValue);
			Vector3 rotationInputVec3 = rotationInput.smoothedReadout;

			// Sign handling: with _invertPitch off, a smoothed y input of +2 subtracts 2 from the
			// stored y angle; with it on, it adds 2.
			_cameraLookEulers += new Vector3(rotationInputVec3.x, _invertPitch ? rotationInputVec3.y : -rotationInputVec3.y, 0);
			// Clears any z value set elsewhere, such as in the inspector, so the bank stays the
			// only source of roll.
			_cameraLookEulers.z = 0;

			translationInput.RecordNewValue(_debugInput.Movement);
			Vector3 translationInputVec3 = translationInput.smoothedReadout;

			Quaternion cameraRot = _virtualCamera.transform.rotation;
			// Roll is stripped before moving so the translation below happens in an unbanked
			// frame. The full rotation is written back after the move.
			_virtualCamera.transform.rotation = Quaternion.Euler(cameraRot.eulerAngles.x, cameraRot.eulerAngles.y, 0);
			// Axes are remapped here: input x moves along local x, input z moves along local y,
			// and input y moves along local z.
			_virtualCamera.transform.Translate(
				translationInputVec3.x,
				translationInputVec3.z,
				translationInputVec3.y
			);
			// The look angles are applied in full, with the bank added in the camera's local frame.
			_virtualCamera.transform.rotation = Quaternion.Euler(_cameraLookEulers) * bankRotation;
		}

		// Update Grounding Values
		{
			// Only a change of room updates the cached up vector. Staying in the same room, or
			// being in no room, leaves it unchanged.
			if(ReferenceRegistry.WorldManager.Spawn.GetFirstContainingRoom(_virtualCamera.transform.position, out RoomPoint point) && _roomPoint != point)
			{
				_roomPoint = point;
				_currentUpAlignmentVec = _roomPoint.UpAlignmentVec;
			}
		}
	}

	public void UpdateIntervaled()
	{

	}

	/// <summary>
	/// Leaves the free camera with depth of field off, so the player camera is not left blurred.
	/// </summary>
	public void OnExit()
	{
		if(_virtualCamera == null)
			return;
		// Clearing the flag first lets UpdateDepthOfField take its disable branch, which turns the
		// buffer player camera off if depth of field was on.
		_useDof = false;
		UpdateDepthOfField();
	}

	public void OnGUI()
	{
		if(!HasMarketingCamera)
		{
			GUILayout.Label("No marketing camera");
			return;
		}
		_invertPitch = GUILayout.Toggle(_invertPitch, "Invert pitch");
		_gamepadControlPlayer = GUILayout.Toggle(_gamepadControlPlayer, "Gamepad controls player");
		GUILayout.Label($"Exposure {_exposureValue01:0.00}");
		_exposureValue01 = GUILayout.HorizontalSlider(_exposureValue01, 0f, 1f);
		// Called on every GUI pass, so auto exposure is switched off and the slider value is
		// re-sent whenever these controls are drawn.
		UpdateExposure();
		_useDof = GUILayout.Toggle(_useDof, "Depth of field");
		_dofValue = GUILayout.HorizontalSlider(_dofValue, 0f, 1f);
		UpdateDepthOfField();
	}

	public bool EnabledInActiveScene(string activeSceneName)
	{
		// Exact name matches only; any scene not listed here disables the torch logic and this
		// menu entry.
		return activeSceneName == SceneNames.LEVEL_INITIAL_SETUP || activeSceneName == SceneNames.TESTING_ENVIRONMENT_2022 || activeSceneName == SceneNames.TESTING_ENVIRONMENT_2023 || activeSceneName == SceneNames.TESTING_ENVIRONMENT_2024
			|| activeSceneName == SceneNames.SHIPPING_BAY_LEVEL_1
			|| activeSceneName == SceneNames.SPACE_STATION_LEVEL_2
			|| activeSceneName == SceneNames.LEVEL_3
			|| activeSceneName == SceneNames.TESTING_ENVIRONMENT_2021
			|| activeSceneName == SceneNames.SERVICE_LVL6_BRIDGE;
	}

	public void OnDPadEvent(float rightLeft, float upDown)
	{
	}

	public void SwapFovEngineSpeed()
	{
		if(_toggleFovEngSpd == ToggleFOVAndEngineSpeed.FOV)
			_toggleFovEngSpd = ToggleFOVAndEngineSpeed.ENGINE_SPEED;
		else
			_toggleFovEngSpd = ToggleFOVAndEngineSpeed.FOV;

		// Switching modes also unlocks the cursor and makes it visible.
		_debugMenu._debugInputActions.ShowMouse();
	}

	public void SwapRollAndExposure()
	{
		if(_toggleRollExp == ToggleRollAndExposure.ROLL)
			_toggleRollExp = ToggleRollAndExposure.EXPOSURE;
		else
			_toggleRollExp = ToggleRollAndExposure.ROLL;

		_debugMenu._debugInputActions.ShowMouse();
	}

	public void SwitchAnchorMode()
	{

	}

    public void UpdateExposure()
    {
		var exposureController = _virtualCamera.GetComponent<CameraExposureController>();
		// Auto exposure is forced off so the manual value takes effect. Each write is skipped when
		// the controller already has the wanted state.
		if(exposureController.AutoExposureEnabled)
			exposureController.AutoExposureEnabled = false;

		if(_exposureValue01 != exposureController.Exposure01)
			exposureController.Exposure01 = _exposureValue01;
    }

    public void SetSunSettingsCinematic(bool enabled)
    {
		// When the flag is off, the sun gets the fixed 20/16/10 values directly and the enabled
		// argument is not consulted. When the flag is on, the stored game settings are applied
		// only if enabled is true.
		if(!USING_HIGH_SETTINGS_FOR_SUN)
		{
			ReferenceRegistry.WorldManager.SunLightData.blockerSampleCount = 20;
			ReferenceRegistry.WorldManager.SunLightData.filterSampleCount = 16;
			ReferenceRegistry.WorldManager.SunLightData.minFilterSize = 10f;
			return;
		}

		if(enabled)
			_gameSunSettings.ApplyTo(ReferenceRegistry.WorldManager.SunLight);
    }

	public void SetPlayerCharacterHelmetEnabled(bool enabled)
    {
    }
    public void UpdateDepthOfField()
    {
		// Mathf.Lerp from 0 to 1 returns _dofValue clamped to 0..1; for example, 0.3 stays 0.3 and
		// 1.4 becomes 1.
		var depthOfField = _virtualCamera.GetCinemachineComponent<CameraDepthOfFieldController>();
		depthOfField.CurrentDofValue = Mathf.Lerp(0.00f, 1.00f, _dofValue);
		// The buffer player camera is toggled only when the request differs from the controller's
		// current flag, so this check must run before EnableDOF is overwritten.
		if(!depthOfField.EnableDOF && _useDof) {
			ReferenceRegistry.InputManager.BufferPlayerCamera.enabled = true;
		} else if (depthOfField.EnableDOF && !_useDof) {
			ReferenceRegistry.InputManager.BufferPlayerCamera.enabled = false;
		}
		depthOfField.EnableDOF = _useDof;
    }
}
}
