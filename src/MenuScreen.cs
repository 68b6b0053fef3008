using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// Base for main-menu panels, driven through the enter, update and exit hooks below.
/// </summary>
public abstract partial class MenuScreen : MonoBehaviour{
	public bool _hasInitialized = false;
	/// <summary> Performs initialization once per instance when this menu is initialized. Will only be ran once. </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Initialize(){
		if(_hasInitialized){
			return;
		}
		else{
			// The flag is set before OnInitialize, so a call from inside it returns early. If
			// OnInitialize throws, it is not run again.
			_hasInitialized = true;
			OnInitialize();
			return;
		}
	}
	
	public abstract void OnInitialize();
	public abstract void OnEnter();              // called when the menu is entered
	public abstract void OnUpdate();             // called every frame when the menu is active
	public abstract bool OnExit(bool force = false);               // called when the menu is exited
	public abstract void SetVisibility(bool visible);              // called to lerp the visual component of the menu based on its visibility bool
	public abstract void RequestExitMenu();       // can be attached to a key bind.
}
