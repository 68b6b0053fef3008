/*
 * Lists every weapon, wearable, QA carryable and constructable definition from the resource
 * registry as buttons that construct the item. It also lists constructed items with buttons that
 * deconstruct them. OnEnter rebuilds one shared static list, and each entry binds a definition's
 * name, GUID and lock state to the EquipableManager call for its kind; OnExit empties the list.
 * The left column filters the list by a lowercased search string and can hide locked entries. The
 * right column asks EquipableManager for constructed items on each GUI pass and skips the local
 * player's own character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using ResourceAssets;
using GUILayout = UnityEngine.GUILayout;

namespace SYSALIN {
public partial class DebugConstructModule : IDebug
{
	#region Public Properties
	public string MenuName => "Construct Module";
	#endregion//Public Properties

	#region Private Classes
	/// <summary>
	/// Lets one list hold entries built from different definition types.
	/// </summary>
	public interface IConstructable
	{
		void DrawButton();
		string DisplayName { get; }
		bool IsLocked { get; }
	}

	public partial class Constructable<TDef> : IConstructable where TDef : IPresentableResourceAsset
	{
		/// <summary>
		/// Captured once when the entry is created, so a later change to a definition's name or
		/// lock state shows only after OnEnter rebuilds the list.
		/// </summary>
		public readonly string name;
		public readonly GUIDUnion guid;
		public readonly bool _isLocked;
		public readonly Action<GUIDUnion> _onConstruct;

		public string DisplayName
		{
			get
			{
				// The rich-text prefix marks lock state; for example, a locked "Rifle" reads as a
				// red "[X] LOCKED: Rifle". Search and sorting both use this string, and because
				// "lime" sorts before "red" in ordinal order, all unlocked entries come before
				// locked ones.
				string coloredLock = _isLocked ? $"<color=red>[X] LOCKED: </color>" : $"<color=lime>[O] </color>";

				return coloredLock + $"{name}";
			}
		}

		public GUIDUnion AssetGuid
		{
			get
			{
				return guid;
			}
		}

		public bool IsLocked
		{
			get
			{
				return _isLocked;
			}
		}

		public void DrawButton()
		{
			// The button shows the bare name, not the coloured DisplayName used for search and
			// sorting.
			if(GUILayout.Button(name))
			{
				_onConstruct.Invoke(guid);
			}
		}
	}
	#endregion//Private Classes

	#region Static Public Variables
	/// <summary>
	/// Static, so the search text, scroll positions and hide toggle persist across visits to the
	/// menu.
	/// </summary>
	public static string _searchFilter = string.Empty;

	public static Vector2 _constructLocalScrollPosition = Vector2.zero;
	public static Vector2 _deconstructLocalScrollPosition = Vector2.zero;
	/// <summary>
	/// Filled by OnEnter through PopulateFrom and cleared by OnExit.
	/// </summary>
	public static readonly List<IConstructable> ConstructablesList = new List<IConstructable>();
	public static Vector2 ConstructScrollPosition { get => _constructLocalScrollPosition; set => _constructLocalScrollPosition = value; }
	public static Vector2 DeconstructScrollPosition { get => _deconstructLocalScrollPosition; set => _deconstructLocalScrollPosition = value; }
	public static bool _hideLockedItems = true;
    #endregion//Static Public Variables

    public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput)
	{
		// Clearing first stops repeated entry into the menu from duplicating entries.
		ConstructablesList.Clear();
		
		var allWeapons = ResourceAssetRegistry
			.AllDefs<EquipableWeaponDef>()
			.ToArray();
		
		// Each kind is paired with its own EquipableManager call, which receives the definition's
		// GUID when that entry's button is pressed.
		PopulateFrom(allWeapons, EquipableManager.ConstructWeapon);

		var allWearables = ResourceAssetRegistry
			.AllDefs<WearableItemDef>()
			.ToArray();
		
		PopulateFrom(allWearables, EquipableManager.ConstructWearableItem);

		// Carryables are limited to those with a non-default GUID whose asset name contains "QA";
		// the match is case-sensitive.
		var allCarryables = ResourceAssetRegistry
			.AllDefs<CarryableDef>()
			.Where(x => !x.AssetGUID.Equals(default) && x.name.Contains("QA"))
			.ToArray();
		
		PopulateFrom(allCarryables, EquipableManager.ConstructCarryable);

		var allConstructables = ResourceAssetRegistry
			.AllDefs<ConstructableDef>()
			.ToArray();
		
		PopulateFrom(allConstructables, EquipableManager.FullReconstruct);
	}

	public void OnExit()
	{
		ConstructablesList.Clear();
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

	public void OnGUI()
	{
		GUILayout.BeginHorizontal();
		{
			GUILayout.BeginVertical(GUILayout.ExpandHeight(true), GUILayout.ExpandWidth(true));
			{
				DrawConstructablesList();
			}
			GUILayout.EndVertical();


			GUILayout.BeginVertical(GUILayout.ExpandHeight(true), GUILayout.ExpandWidth(true));
			{
				DrawManagementList();
			}
			GUILayout.EndVertical();
		}
		GUILayout.EndHorizontal();
	}

    public static void DrawConstructablesList()
    {
	    GUILayout.BeginHorizontal();
	    {
		    GUILayout.Label("Search: ");
		    // Lowercased on every pass. Matching lowercases DisplayName as well, so search ignores
		    // case but also matches the colour markup text.
		    _searchFilter = GUILayout.TextField(_searchFilter).ToLower();
	    }
	    GUILayout.EndHorizontal();

	    GUILayout.BeginVertical(GUILayout.MaxWidth(float.MaxValue));
	    {
		    _hideLockedItems = GUILayout.Toggle(_hideLockedItems, "Hide Item If It's Locked?");
	    }
	    GUILayout.EndVertical();
	    

	    GUILayout.BeginVertical(GUI.skin.box);
	    {
		    ConstructScrollPosition = GUILayout.BeginScrollView(ConstructScrollPosition, GUILayout.ExpandHeight(true), GUILayout.ExpandWidth(true));
		    {
			    foreach(IConstructable constructable in ConstructablesList)
			    {
				    // A blank filter shows everything; the locked-item check applies only after an
				    // entry passes the search.
				    if(string.IsNullOrWhiteSpace(_searchFilter) || constructable.DisplayName.ToLower().Contains(_searchFilter))
				    {
					    if(_hideLockedItems && constructable.IsLocked)
						    continue;

					    constructable.DrawButton();
				    }
			    }
		    }
		    GUILayout.EndScrollView();
	    }
	    GUILayout.EndVertical();
    }

    public static void DrawManagementList()
    {
	    GUILayout.BeginHorizontal();
	    {
		    GUILayout.Label("Force Deconstruct: ");

		    if(GUILayout.Button("All"))
		    {
			    // "All" skips the local player's character, while "Weapons" deconstructs every
			    // entry from its own list without that check.
			    foreach(GUIDUnion spawned in EquipableManager.GetConstructedEquipablesConstructables())
			    {
				    if(spawned == ReferenceRegistry.WorldManager.LocalPlayer.Character.GUIDUnion)
					    continue;

				    EquipableManager.DeconstructItem(spawned);
			    }
		    }

		    if(GUILayout.Button("Weapons"))
		    {
			    foreach(GUIDUnion spawned in EquipableManager.GetConstructedWeaponComponentsConstructables())
			    {
				    EquipableManager.DeconstructItem(spawned);
			    }
		    }
	    }
	    GUILayout.EndHorizontal();

	    GUILayout.BeginVertical(GUI.skin.box);
	    {
		    DeconstructScrollPosition = GUILayout.BeginScrollView(DeconstructScrollPosition, GUILayout.ExpandHeight(true), GUILayout.ExpandWidth(true));
		    {
			    // Queried fresh on each GUI pass, so items appear or vanish as soon as
			    // EquipableManager reports them.
			    foreach(GUIDUnion spawned in EquipableManager.GetConstructedEquipablesConstructables())
			    {
				    //Never allow the user to call deconstruct on themself
				    if(spawned == ReferenceRegistry.WorldManager.LocalPlayer.Character.GUIDUnion)
					    continue;

				    GUILayout.BeginHorizontal();
				    {
					    if(GUILayout.Button($"Deconstruct {spawned.DebugName}"))
					    {
						    EquipableManager.DeconstructItem(spawned);
					    }
				    }
				    GUILayout.EndHorizontal();
			    }
		    }
		    GUILayout.EndScrollView();
	    }
	    GUILayout.EndVertical();
    }

	public static void PopulateFrom<TDef>(IEnumerable<TDef> assetDefs, Action<GUIDUnion> onConstruct) where TDef : IPresentableResourceAsset
	{
		foreach(TDef def in assetDefs)
		{
			ConstructablesList.Add(new Constructable<TDef>(def.name, def.GUIDUnion, def.IsLocked, onConstruct));
		}

		// The list is re-sorted after each kind is added, so the final order is ordinal by
		// DisplayName across all four kinds.
		ConstructablesList.Sort((a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.Ordinal));
	}
}
}
