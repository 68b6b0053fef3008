using Cinemachine;
using SYSALIN.Input;
using Gameplay.Atmosphere;
using IngameDebugConsole;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using ResourceAssets;
using Sirenix.OdinInspector;

namespace SYSALIN {
public partial class DebugMenu : MonoBehaviour, SYSALIN.Input.IShowCursorSource, IInputActionMapRequest {
    public static bool IsDebugMenuVisible {
        get {
            DebugMenu debugMenu = FindObjectOfType<DebugMenu>();
            return debugMenu != null && debugMenu._showDebugMenu;
        }
        set {
            DebugMenu debugMenu = FindObjectOfType<DebugMenu>();
            if(debugMenu == null)
                return;

            debugMenu._debugInputActions.SetDebugInputEnabled(value);
            if(!value && debugMenu._showDebugMenu && debugMenu._currentSelectedMenu != null)
                debugMenu.SetPlayerInputEnabled(true);
            debugMenu._showDebugMenu = value;

            if(value)
                ReferenceRegistry.InputManager.AllCameras.SetTarget(debugMenu);
            else {
                ReferenceRegistry.InputManager.AllCameras.RemoveTarget(debugMenu);
            }
            debugMenu._debugInputActions.ShowMouse();
        }
    }

    public static bool DisableDevHud {
        get => _disableDevHud;
        set {
            _disableDevHud = value;
        }
    }

    public VolumeProfile volumeProfile = null;
    
    public bool _showDebugMenu = false;
    public IDebug _currentSelectedMenu;
    public IDebug[] _debugMenus;
    public DebugInputActions _debugInputActions;

    public static GUIStyle boxStyle;
    public static GUIStyle titleLabelStyle;
    public static GUIStyle rightAlignedLabelStyle;
    
    public InputAction _toggleInGameMenu;

    public const float REFERENCE_SCREEN_WIDTH = 1366f;
    public const float REFERENCE_SCREEN_HEIGHT = 768f;

    public static GUIStyle BoxStyle
    {
	    get
	    {
		    if(boxStyle == null)
		    {
			    boxStyle = new GUIStyle(GUI.skin.box);
			    boxStyle.fontSize = 18;
		    }

		    return boxStyle;
	    }
    }

	public static GUIStyle TitleLabelStyle
	{
		get
		{
			if(titleLabelStyle == null)
			{
				titleLabelStyle = new GUIStyle();
				titleLabelStyle.fontSize = 18;
				titleLabelStyle.alignment = TextAnchor.MiddleLeft;
				titleLabelStyle.normal.textColor = Color.white;
			}

			return titleLabelStyle;
		}
	}

	public static GUIStyle RightAlignedLabelStyle
	{
		get
		{
			if(rightAlignedLabelStyle == null)
			{
				rightAlignedLabelStyle = new GUIStyle(GUI.skin.label);
				rightAlignedLabelStyle.alignment = TextAnchor.MiddleRight;
			}

			return rightAlignedLabelStyle;
		}
	}

    public static bool _disableDevHud;
    public static bool _unlockCursor;

	public static bool IsMainMenu()
	{
		return false;
	}

    public void Start()
    {
		Debug.Log("Debug Menu has started!");

	    _debugMenus = new IDebug[]
	    {
	    	new DebugHud(),
			new DebugCamera(),
	    	new DebugDestroyObject(),
	    	new DebugSpawnObjects(),
	    	new DebugConstructModule(),
	    	new DebugPlayerProfile(),
	    	new DebugPlayerPerks(),
	    	new DebugSessionWindow(),
	#if ENABLE_CHEATS
	    	new DebugLobbyHud(),
	    	new DebugMapModel(),
	#else
	    	new DebugPlanetModule(),
	#endif
	    };

	    this._debugInputActions ??= new DebugInputActions();
		ReferenceRegistry.InputManager.MainCamera.Target = this;

	    _debugInputActions.Init(this);

	    _debugInputActions.onToggleDebugMenu = this.ToggleDebugMenu;
	    _debugInputActions.onToggleDebugConsole = this.ToggleDebugConsole;

		_toggleInGameMenu.performed += this.ToggleDebugMenu;
		_toggleInGameMenu.Enable();
		Debug.Log("In Game Menu Toggle Activated.");
    }

    public void OnDestroy() {
        _debugInputActions.UnsubscribeDebugInputs();
        
        SceneLoadManager.RemoveSceneLoadListener(null, OnSceneChanged);
    }

    public void Update()
    {
	    _debugInputActions.Update();

        foreach(IDebug debug in _debugMenus)
        {
	        if(debug != null && ReferenceRegistry.Setup != null && debug.EnabledInActiveScene(SceneLoadManager.CurrentScene))
                debug.Update();
        }
        
        foreach(IDebug debug in _debugMenus)
        {
	        if(debug != null && ReferenceRegistry.Setup != null && debug.EnabledInActiveScene(SceneLoadManager.CurrentScene))
		        if(debug is IHudElement hudElement)
		            hudElement.Update();
        }
    }

    public bool TryGetDebugMenu<T>(out T result) where T : IDebug {
		foreach(IDebug debug in _debugMenus) {
			if(debug is T t) {
				result = t;
				return true;
			}
		}

		result = default(T);
		return false;
    }

    public void OnSceneChanged(Scene prevScene, Scene newScene)
	{
		IsDebugMenuVisible = false;

	    foreach(IDebug debug in _debugMenus)
	    {
		    debug.OnExit();

		    if(debug.EnabledInActiveScene(newScene.name))
		    {
			    debug.OnEnter(this, _debugInputActions);
		    }
	    }
	}

    public void UpdateIntervaled()
    {
	    foreach(IDebug debug in _debugMenus)
	        if(debug.EnabledInActiveScene(SceneLoadManager.CurrentScene))
		        debug.UpdateIntervaled();
    }

    public void ToggleDebugMenu()
    {
	    IsDebugMenuVisible = !IsDebugMenuVisible;
    }

    public void ToggleDebugMenu(InputAction.CallbackContext cxt)
    {
	    if(IsMainMenu() || Game.GamePauseHandler.IsPaused)//Never show debug menu on main menu
			return;

	    IsDebugMenuVisible = !IsDebugMenuVisible;
    }

    public void DrawButton(IDebug menuEntry, bool enabled)
    {
	    GUILayout.BeginHorizontal();
	    GUI.enabled = enabled;
	    GUILayout.Space(16);

	    if(GUILayout.Button(menuEntry.MenuName, BoxStyle))
	    {
		    _currentSelectedMenu = menuEntry;
	    }

	    GUI.enabled = true;
	    GUILayout.EndHorizontal();
    }

    public void OnGUI()
    {
	    ScreenResize.InitScaleMatrix((int)REFERENCE_SCREEN_WIDTH, (int)REFERENCE_SCREEN_HEIGHT);
	    GUI.skin.label.fontSize = 24;
	    GUI.skin.box.fontSize = 16;
	    GUI.skin.button.fontSize = 14;

	    if(UnityEngine.Input.GetKey(KeyCode.BackQuote) && UnityEngine.Input.GetKeyDown(KeyCode.F1))
	    {
		    _unlockCursor = true;
		    this._debugInputActions.ShowMouse();
	    }

	    if(!_showDebugMenu)
	    {
		    if(_unlockCursor && !IsMainMenu())
				this._debugInputActions.ShowMouse();//The move near start foreces the cursor to lock/unlock. During the menu, we need to always unlock, but during the game we need to rely on our focus

		    return;
	    }

	    if(_currentSelectedMenu != null)
	    {
		    if(!_currentSelectedMenu.EnabledInActiveScene(SceneLoadManager.CurrentScene))
		    {
			    SetPlayerInputEnabled(true);
			    _currentSelectedMenu.OnExit();
			    _currentSelectedMenu = null;
		    }
	    }

	    GUILayout.BeginArea(new Rect(0, 0, Screen.width / ScreenResize._RatioX, Screen.height / ScreenResize._RatioY));
	    {
		    GUILayout.BeginHorizontal(GUILayout.Width(256));
		    {
			    GUILayout.BeginVertical("Debug", GUI.skin.window);
			    DrawTopBar();

			    foreach(IDebug debug in _debugMenus)
				    DrawButton(debug, debug.EnabledInActiveScene(SceneLoadManager.CurrentScene));

			    if(GUILayout.Button("Close"))
			    {
				    ToggleDebugMenu();
			    }
		    }
		    GUILayout.EndVertical();

		    GUILayout.Space(16);
		    GUILayout.BeginVertical(GUI.skin.window);
		    {
			    if(_currentSelectedMenu != null)
			    {
				    DrawWindowTitle(_currentSelectedMenu.MenuName);
					 
				    _currentSelectedMenu.OnGUI();
			    }
		    }
		    GUILayout.EndVertical();
		    GUILayout.EndHorizontal();
	    }
	    GUILayout.EndArea();

	    if(_currentSelectedMenu != null)
	    {
		    SetPlayerInputEnabled(false);
	    }
    }

    public void DrawTopBar()
    {
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		if(GUILayout.Button("<", GUILayout.Height(30))) {
			_currentSelectedMenu = null;
		}

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
    }

    public void DrawWindowTitle(string title)
    {
		GUILayout.BeginHorizontal();

	    GUILayout.Label("<color=yellow>" + title + "</color>");

	    GUILayout.FlexibleSpace();

	    if(GUILayout.Button("X", GUILayout.Width(30)))
	    {
		    IsDebugMenuVisible = false;
	    }

		GUILayout.EndHorizontal();
    }

    public void SetPlayerInputEnabled(bool enabled)
    {
	    ClientPlayer.InputEnabled = enabled;

	    if(!enabled)
	    {
		    Cursor.lockState = CursorLockMode.Confined;
		    Cursor.visible = true;
	    }
    }
}
}
