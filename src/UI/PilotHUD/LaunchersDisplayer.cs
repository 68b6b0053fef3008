/*
 * Builds the pilot HUD's launcher list from a list of payload launcher modules and keeps each
 * entry's selection and payload up to date. Each rebuild removes the old entries and clones one
 * entry for every non-null launcher. Each entry gets its index and this displayer, and then
 * SelectedIndex is applied again. Payload changes are routed by an entry's position in
 * launchersUIElements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.PayloadLauncher;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
	public class LaunchersDisplayer : MonoBehaviour
	{
		public UIDocument Doc;
		public VisualTreeAsset LauncherUXML;

		public ShipPayloadLaunchSystem launchSystem;

		public int SelectedIndex;
		
		public VisualElement container;
		public List<LauncherVE> launchersUIElements = new List<LauncherVE>();

		public IEnumerator Start()
		{
			yield return new WaitUntil(CachedNetworking.IsValid);
		}

		public void OnDestroy()
		{
		}

		public void LauncherListUpdated(List<PayloadLauncherModule> launchers)
		{
			RecreateUIList(launchers);
		}

		public void RecreateUIList(List<PayloadLauncherModule> launchers)
		{
			foreach (LauncherVE ve in launchersUIElements)
				ve.RemoveFromHierarchy();
			
			launchersUIElements.Clear();

			for (var i = 0; i < launchers.Count; i++)
			{
				PayloadLauncherModule launcher = launchers[i];

				if(launcher == null)
				{
					">>P<< LauncherList updated with null launcher. Removing, but this shouldnt happen.".Log();
					continue;
				}
				
				var ve = LauncherUXML.CloneTree();
				LauncherVE _ve = ve.Q<LauncherVE>();
				container.Add(ve);
				// i is the launcher's position in the incoming list, and UpdateIndex compares
				// against this stored index rather than the entry's place in launchersUIElements.
				_ve.Init(i, this);
				
				_ve.SetLauncherModule(launcher);
				launchersUIElements.Add(_ve);
			}

			// Applies the stored selection again so the same index stays highlighted after a
			// rebuild.
			UpdateIndex(SelectedIndex);
		}

		public void UpdateIndex(int activeIndex)
		{
			SelectedIndex = activeIndex;
			
			for (int i = 0; i < launchersUIElements.Count; ++i)
			{
				var ve = launchersUIElements[i];
				ve.SetSelected(activeIndex == ve.index);
			}
		}
		
		public void LauncherPayloadChanged(int launcherIndex, CarryableObject newPayload)
		{
			// Rejects indices outside the built entries; for example, with 3 entries built, index
			// 3 or -1 only logs.
			if (launcherIndex < 0 || launcherIndex >= launchersUIElements.Count)
			{
				">>P<< Received LauncherPayloadChanged event with invalid index.".Log();
				return;
			}
			
			var launcherVE = launchersUIElements[launcherIndex];
			launcherVE.SetPayload(newPayload);
		}
	}
}
