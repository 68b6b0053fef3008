/*
 * Offers a searchable list of registered orbit objects, each shown as a button that asks the
 * server to destroy that object. OnEnter copies the registry into a static list, dropping objects
 * whose root is named Station1 or ReSkyBox, and OnExit clears it. Pressing a button sends a
 * server-only packet carrying a scene/name path plus the root transform's position, rotation and
 * scale.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.InputSystem;
using GUILayout = UnityEngine.GUILayout;

namespace SYSALIN {
public class DebugDestroyObject : IDebug
{
	#region Public Properties
	public string MenuName => "Destroy Object Module";
	#endregion//Public Properties
	#region Static Public Variables
	public static string _searchFilter = string.Empty;
	public static Type _wantedType = null;
	public static bool _includeSubclasses = false;

	public static readonly List<OrbitObject> ObjectCollection = new List<OrbitObject>();
    public static Vector2 _scrollPosition = Vector2.zero;
    #endregion//Static Public Variables

    public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput)
	{
		ObjectCollection.Clear();
		
		foreach(OrbitObject spaceObj in OrbitObjectRegistry.SpaceObjects)
		{
			// Exact root GameObject name matches; these two objects never appear in the list.
			if(spaceObj._rootSpaceObject.gameObject.name == "Station1")
				continue;

			if(spaceObj._rootSpaceObject.gameObject.name == "ReSkyBox")
				continue;

			ObjectCollection.Add(spaceObj);
		}
	}

	public void OnExit()
	{
		ObjectCollection.Clear();
	}

	public void DrawList()
	{
		GUILayout.BeginHorizontal();
		{
			GUILayout.Label("Search: ");
			_searchFilter = GUILayout.TextField(_searchFilter).ToLower();
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical(GUI.skin.box);
		{
			_scrollPosition = GUILayout.BeginScrollView(_scrollPosition, GUILayout.ExpandHeight(true), GUILayout.ExpandWidth(true));
			{
				foreach(OrbitObject spaceObj in ObjectCollection)
				{
					// The filter tests the lowercased _fullString, while the button label uses the
					// object's string form and root type.
					if(!string.IsNullOrWhiteSpace(_searchFilter) && !spaceObj._fullString.ToLower().Contains(_searchFilter))
						continue;
					
					GUILayout.BeginHorizontal();
					{
						if(GUILayout.Button($"{spaceObj} Type: {spaceObj._rootSpaceObject.GetType()}")) {
							ClientPacket packet = new ClientPacket(BroadcastTarget.SERVER_ONLY);
							packet.Write("DestroyObjectByName");
							// The path is "scene/name", for example "Level1/Crate"; an object in
							// DontDestroyOnLoad sends just "Crate".
							packet.Write((spaceObj._rootSpaceObject.gameObject.scene.name == "DontDestroyOnLoad" ? "" : spaceObj._rootSpaceObject.gameObject.scene.name + "/") + spaceObj._rootSpaceObject.gameObject.name);
							// Fields are written in a fixed order: command string, path, position,
							// rotation, scale.
							packet.Write(spaceObj._rootSpaceObject.transform.position);
							packet.Write(spaceObj._rootSpaceObject.transform.rotation);
							packet.Write(spaceObj._rootSpaceObject.transform.localScale);
							packet.Send();
						}
					}
					GUILayout.EndHorizontal();
				}
			}
			GUILayout.EndScrollView();
		}
		GUILayout.EndVertical();
	}

	public void OnGUI()
	{
		DrawList();
	}

	public void Update()
	{

	}

	public void UpdateIntervaled()
	{

	}

	public bool EnabledInActiveScene(string activeSceneName)
	{
		return true;
	}
}
}
