using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.HUD
{
	public partial class ContextInfoVE
	{
		/// <summary>
		/// True while Show's two layout passes are pending.
		/// </summary>
		public bool useCoroutine;

		/// <summary>
		/// The object whose coroutines drive the popup, if any; Hide stops them.
		/// </summary>
		public MonoBehaviour current;

		/// <summary>
		/// The scheduled layout steps of the current Show.
		/// </summary>
		public List<IVisualElementScheduledItem> list = new List<IVisualElementScheduledItem>();

		public Tweener tweener;

		/// <summary>
		/// Shows the view model that the hover data carries; nothing when it carries none.
		/// </summary>
		public void Setup(ContextHoverData data)
		{
			if (data?.ContextInfo != null)
			{
				Show(data.ContextInfo);
			}
		}

		/// <summary>
		/// The module description element on this panel that provides the stat modifiers; false when
		/// there is none or it has no module.
		/// </summary>
		public bool TryGetModifierProvider(out OverseerModuleDescription element)
		{
			element = panel?.visualTree?.Q<OverseerModuleDescription>();
			return element != null && element.Module != null;
		}

		/// <summary>
		/// Runs afterRepaint once the panel has repainted, then onFinished a repaint later, so both
		/// read a resolved layout. Nothing runs once Hide has cleared useCoroutine.
		/// </summary>
		public void WaitForPanelRepaintCoroutine(Action afterRepaint, Action onFinished)
		{
			foreach (var item in list)
			{
				item.Pause();
			}

			list.Clear();
			list.Add(schedule.Execute(() =>
			{
				if (!useCoroutine)
				{
					return;
				}

				afterRepaint?.Invoke();
				list.Add(schedule.Execute(() =>
				{
					if (!useCoroutine)
					{
						return;
					}

					useCoroutine = false;
					onFinished?.Invoke();
				}));
			}));
		}
	}
}
