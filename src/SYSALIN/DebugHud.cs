/*
 * Gathers HUD-related MonoBehaviours into a dictionary keyed by name and forwards open, close,
 * draw, refresh and update calls to those that implement IHudElement. BuildHudElements runs on
 * each OnEnter and refills the dictionary. It always adds the HUD canvas, then adds the PlayFab
 * HUD, the debug graph and the log writer only when one exists in the scene.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace SYSALIN {
// Singularly handles enabling and disabling Debug related HudElements
// This includes managing and controlling the visibility for all HUD objects
public class DebugHud : IDebug
{
	#region Public Properties
	public string MenuName => "Debug Hud";
	#endregion//Public Properties

	public DebugMenu _debugMenu = null;
	
	/// <summary>
	/// Fixed entries use display labels as keys, while entries added through Add use GameObject
	/// names; Dictionary.Add throws if a key is already present.
	/// </summary>
	public Dictionary<string, MonoBehaviour> _hudElements = new Dictionary<string, MonoBehaviour>();
    public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput)
    {
        _debugMenu = debugMenu;

	    BuildHudElements();
    }
    
    public void BuildHudElements()
    {
		_hudElements.Clear();

		_hudElements.Add("HUD Canvas", ReferenceRegistry.HudManager._hudcanvas);
		plg.DebugHUD.PlayFab.PlayFabHud playfabHud = GameObject.FindObjectOfType<plg.DebugHUD.PlayFab.PlayFabHud>();
		if(playfabHud != null)
			_hudElements.Add("PlayFab HUD", playfabHud);
		
		DebugGraphHud debugGraphHud = GameObject.FindObjectOfType<DebugGraphHud>();
		if(debugGraphHud != null)
			_hudElements.Add("Debug Graph", debugGraphHud);
		
		// Routed through Add, which ignores null, names already present and the canvas itself.
		Add(GameObject.FindObjectOfType<LogWritter>());
    }

	public void Add(MonoBehaviour m)
	{
		if(m == null)
			return;

		if(_hudElements.ContainsKey(m.name))
			return;
		
		if(ReferenceRegistry.HudManager._hudcanvas == m)
			return;

		// An element parented directly to the HUD canvas is detached to the scene root, so it no
		// longer follows the canvas's transform or active state.
		if(m.transform.parent == ReferenceRegistry.HudManager._hudcanvas.transform)
			m.transform.SetParent(null);
		
		_hudElements.Add(m.name, m);
	}

    public void OnExit()
    {
	    // Only entries implementing IHudElement receive callbacks; the canvas and any other
	    // entries are stored but skipped.
	    foreach(KeyValuePair<string, MonoBehaviour> a in _hudElements)
		    if(a.Value is IHudElement hudElement)
			    hudElement.OnClose();
    }

    public void OnGUI()
    {
	    foreach(KeyValuePair<string, MonoBehaviour> a in _hudElements)
		    if(a.Value is IHudElement hudElement)
			    hudElement.DrawMenu();
    }

    public void RefreshUIState()
    {
	    foreach(KeyValuePair<string, MonoBehaviour> a in _hudElements)
		    if(a.Value is IHudElement hudElement)
			    hudElement.RefreshUIState();
    }

    public void Update()
    {
	    foreach(KeyValuePair<string, MonoBehaviour> a in _hudElements)
		    if(a.Value is IHudElement hudElement)
			    hudElement.Update();
    }

    public void UpdateIntervaled()
    {
    	
    }

    public bool EnabledInActiveScene(string activeSceneName)
    {
	    return true;
    }
    
    public void ToggleUI()
	{
		// Flips a static flag on DebugMenu instead of touching the elements here.
		DebugMenu.DisableDevHud = !DebugMenu.DisableDevHud;
	}
	
	public void OnOpen()
	{
		foreach(KeyValuePair<string, MonoBehaviour> a in _hudElements)
			if(a.Value is IHudElement hudElement)
				hudElement.OnOpen();
	}
}
}
