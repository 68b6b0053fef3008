/*
 * HUD panel for an item's context info: header, body, subtitle, tags and, for module items, a
 * modifier block. Setup, run on attach, picks a tag template for sizing and, when a modifier
 * provider is found, subscribes to its module's power-state changes; ClearSubscriptions, called
 * from Hide, removes that subscription. Show first lays the panel out in constrained mode at
 * opacity 0. It then adds tags and re-checks constraints, and through scheduled steps marks the
 * size final, fades the parent in and brings the panel to the front. CheckConstraints picks the
 * parent width and the "context-info-expanded" attribute from measured text heights.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Object;
using Client;
using DG.Tweening;
using Gameplay.Tags;
using ResourceAssets;
using UnityEngine;
using UnityEngine.UIElements;
using SYSALIN.Client.Player.Interactions;
using Client.Utils;

namespace UI.HUD
{
	public partial class ContextInfoVE : StateVE, IDisposable
	{
		/// <summary>
		/// SetRecyclabilityState turns each value into a class suffix, e.g.
		/// "context-recyclability-" plus the converted name.
		/// </summary>
		public enum RecyclabilityStyleStates
		{
			Recyclable,
			NonRecyclable,
			Learnable,
			Learned
		}

		public const string CONTEXT_RARITY = "rarity-type";

		public const string CONTEXT_ITEM_CATEGORY = "category-type";

		public const string CONTEXT_RECYCLABILITY = "context-recyclability";

		public const string CONTEXT_EXPANDED = "context-info-expanded";

		public const string CONTEXT_EXPANDED_WIDER = "wider";

		public const string CONTEXT_EXPANDED_WIDEST = "widest";

		public const string CONTEXT_EXPANDED_LARGEST = "largest";

		/// <summary>
		/// Custom USS bool; when it resolves true, CheckCustomStyles re-runs CheckConstraints.
		/// </summary>
		public static readonly CustomStyleProperty<bool> CHECK_CONSTRAINTS_PROPERTY = new CustomStyleProperty<bool>(StylePropertyNames.CHECK_CONSTRAINTS);

		public Label header;

		public Label body;

		public Label subTitle;

		public VisualElement icon;

		public VisualElement tagsContainer;

		public VisualElement modifierContainer;

		/// <summary>
		/// Built in Setup from the first child named "tag"; AddTags sizes every new tag label with
		/// it.
		/// </summary>
		public LabelSizer tagSizer;

		/// <summary>
		/// Set by Show for the first layout pass and cleared in the later step. While it is true,
		/// CheckConstraints applies the compact defaults and CheckCustomStyles does nothing.
		/// </summary>
		public bool isConstrained;

		/// <summary>
		/// False from the start of Show until its last scheduled step sets it true.
		/// </summary>
		public bool SizeFinalized;

		public bool AllowVisible;

		public Action OnSizeFinalized;

		public ContextInfoViewModel Current;

		public PilotHUD.ModifierDisplayer modifierDisplayer;

		/// <summary>
		/// Records that Setup subscribed to the module's power changes, so ClearSubscriptions
		/// unsubscribes only once.
		/// </summary>
		public bool hasModuleSubscription;

		public StateVE RecyclabilityState;

		public void Setup(AttachToPanelEvent evt)
		{
			Current = null;
			// Only the first child named "tag" is used; if there is none, tagSizer keeps its
			// earlier value.
			foreach (VisualElement child in tagsContainer.Children())
			{
				if (child.name == "tag")
				{
					tagSizer = new LabelSizer(child);
					break;
				}
			}
			VisualElement root = panel.visualTree;
			if (root != null)
			{
				OverseerModuleDescription element = null;
				bool hasModifierProvider = TryGetModifierProvider(out element);
				VisualElement divider = modifierContainer.Q("divider-mini");
				VisualElement visual = modifierContainer.Q("modifier-v-group");
				if (hasModifierProvider)
				{
					modifierDisplayer = new PilotHUD.ModifierDisplayer();
					modifierDisplayer.Init(visual, element.Module);
					hasModuleSubscription = true;
					var module = element.Module;
					// ClearSubscriptions later removes an equal delegate, same method and same
					// instance, so the pair must use this exact method.
					module.OnPowerStateChanged = (Action<bool>)Delegate.Combine(module.OnPowerStateChanged, new Action<bool>(OnModulePowerStateChanged));
					// If the displayer has nothing to show, Setup returns with the container
					// hidden by ShowModifierContainer.
					if (!ShowModifierContainer())
					{
						return;
					}
					modifierContainer.style.display = DisplayStyle.Flex;
					modifierContainer.style.height = StyleKeyword.Null;
				}
				else
				{
					// Without a provider, the container is collapsed to height 0 and its divider
					// is hidden.
					modifierContainer.style.display = DisplayStyle.None;
					modifierContainer.style.height = 0;
					divider.style.display = DisplayStyle.None;
				}
			}
		}

		public void OnDetachFromPanel(DetachFromPanelEvent evt)
		{
			Hide();
		}

		public void Show(ContextInfoViewModel info)
		{
			// A null model is logged and the panel keeps its previous content.
			if (info == null)
			{
				Debug.LogError("Context info is null!");
				return;
			}
			Current = info;
			SizeFinalized = false;
			isConstrained = true;
			CheckConstraints();
			// Listeners are called twice per Show: here with SizeFinalized false, and again in the
			// last step with it true.
			if (OnSizeFinalized != null)
			{
				OnSizeFinalized();
			}
			// Both this element and its parent stay invisible until the final fade, so the panel
			// is not seen mid-layout.
			style.opacity = 0f;
			parent.style.opacity = 0f;
			panel.visualTree.RemoveFromClassList("constrained-by-height");
			SetItemCategory(info.ItemSubCategory);
			SetRarity(info.Rarity);
			SetRecyclabilityState(info);
			header.text = info.Header;
			body.text = info.Body;
			FMODUnity.RuntimeManager.PlayOneShot(info.sound, base.transform.position);
			useCoroutine = true;
			// The first delegate lifts the constraint, rebuilds the tags and shows the subtitle
			// only when it is non-empty. The second re-applies the style classes and schedules
			// finalisation 15 ms later.
			WaitForPanelRepaintCoroutine(delegate
			{
				isConstrained = false;
				ClearTags();
				AddTags(info.Tags);
				CheckConstraints();
				if (!string.IsNullOrEmpty(info.Subtitle))
				{
					subTitle.style.display = DisplayStyle.Flex;
					subTitle.text = info.Subtitle;
				}
				else
				{
					subTitle.style.display = DisplayStyle.None;
				}
			}, delegate
			{
				SetItemCategory(info.ItemSubCategory);
				SetRarity(info.Rarity);
				SetRecyclabilityState(info);
				list.Add(panel.visualTree.schedule.Execute(delegate()
				{
					// Clearing the inline height lets the tags container size to its content
					// before the size is marked final.
					tagsContainer.style.height = StyleKeyword.Null;
					SizeFinalized = true;
					AllowVisible = true;
					if (OnSizeFinalized != null)
					{
						OnSizeFinalized();
					}
					DOTween.To(delegate(float x)
					{
						parent.style.opacity = x;
					}, parent.style.opacity.value, 1f, 0.15f).SetEase(Ease.Linear).SetUpdate(true);
					style.opacity = 1f;
					// BringToFront runs 15 ms after the fade starts.
					list.Add(panel.visualTree.schedule.Execute(BringToFront).StartingIn(15L));
				}).StartingIn(15L));
			});
		}

		public bool ShowModifierContainer()
		{
			// Requires modifierDisplayer, which exists only when Setup found a provider. Init's
			// result decides whether the container is shown or collapsed.
			if (modifierDisplayer.Init(modifierContainer.Q("modifier-v-group"), modifierDisplayer.module))
			{
				modifierContainer.style.display = DisplayStyle.Flex;
				modifierContainer.style.height = StyleKeyword.Null;
				return true;
			}
			modifierContainer.style.display = DisplayStyle.None;
			modifierContainer.style.height = 0;
			return false;
		}

		public void OnModulePowerStateChanged(bool state)
		{
			// The change is applied on the scheduler 15 ms after the event.
			list.Add(panel.visualTree.schedule.Execute(delegate()
			{
				SetModifierContainer(state);
			}).StartingIn(15L));
		}

		public void SetModifierContainer(bool state)
		{
			// Off hides the container and sets opacity 0. On shows it and clears the inline
			// opacity so the stylesheet value applies.
			if (!state)
			{
				modifierContainer.style.display = DisplayStyle.None;
				modifierContainer.style.opacity = 0f;
			}
			else
			{
				modifierContainer.style.display = DisplayStyle.Flex;
				modifierContainer.style.opacity = StyleKeyword.Null;
			}
		}

		public void Hide()
		{
			ClearSubscriptions();
			isConstrained = false;
			base.style.display = DisplayStyle.None;
			parent.style.opacity = 0f;
			style.opacity = 0f;
			// Kills tweens targeting this element without completing them, so they stop at their
			// current values.
			DOTween.Kill(this, complete: false);
			useCoroutine = false;
			current?.StopAllCoroutines();
			// Only a live model is finished and dropped, and its tags are cleared.
			if (Current != null)
			{
				Current.FinishCallback();
				Current = null;
				ClearTags();
			}
		}

		public void SetRarity(RarityType rarity)
		{
			// Only the class for this value is removed and then re-added, so it is never
			// duplicated; classes for other values already on the parent stay.
			parent.RemoveFromClassList("rarity-type-" + rarity.ToString().PascalToUpperCaseConversion());
			parent.AddToClassList("rarity-type-" + rarity.ToString().PascalToUpperCaseConversion());
		}

		public void SetItemCategory(PurchasableItemSubCategory category)
		{
			parent.RemoveFromClassList("category-type-" + category.ToString().PascalToUpperCaseConversion());
			parent.AddToClassList("category-type-" + category.ToString().PascalToUpperCaseConversion());
		}

		public void SetRecyclabilityState(ContextInfoViewModel info)
		{
			// NonRecyclable maps to NonRecyclable. Recyclable with a dissolvable tag maps to
			// Learnable, and Recyclable otherwise maps to Learned. Any other value stays
			// Recyclable.
			RecyclabilityStyleStates state = RecyclabilityStyleStates.Recyclable;
			if (info.recyclability == ContextInfoViewModel.Recyclability.NonRecyclable)
			{
				state = RecyclabilityStyleStates.NonRecyclable;
			}
			else if (info.recyclability == ContextInfoViewModel.Recyclability.Recyclable && SYSALIN.Client.Player.Interactions.InteractionManager.IsDissolvable(info.RecyclabilityTag))
			{
				state = RecyclabilityStyleStates.Learnable;
			}
			else if (info.recyclability == ContextInfoViewModel.Recyclability.Recyclable && !SYSALIN.Client.Player.Interactions.InteractionManager.IsDissolvable(info.RecyclabilityTag))
			{
				state = RecyclabilityStyleStates.Learned;
			}
			// The last class is stored in RecyclabilityState.Current so it can be removed before
			// the new one is added.
			RecyclabilityState.RemoveFromClassList(RecyclabilityState.Current);
			RecyclabilityState.AddToClassList(CONTEXT_RECYCLABILITY + "-" + state.ToString().PascalToUpperCaseConversion());
			RecyclabilityState.Current = CONTEXT_RECYCLABILITY + "-" + state.ToString().PascalToUpperCaseConversion();
		}

		public void ClearSubscriptions()
		{
			// Skips when there is no subscription or the provider cannot be found now.
			if (!hasModuleSubscription || !TryGetModifierProvider(out var element))
			{
				return;
			}
			try
			{
				var module = element.Module;
				module.OnPowerStateChanged = (Action<bool>)Delegate.Remove(module.OnPowerStateChanged, new Action<bool>(OnModulePowerStateChanged));
				hasModuleSubscription = false;
				modifierDisplayer?.StopSubscription();
			}
			catch (Exception ex)
			{
				Debug.LogWarning("Failed to unsubscribe from module power state change");
				Debug.LogException(ex);
			}
		}

		public void ClearTags()
		{
			// The query is copied to an array first, so elements are removed from a snapshot
			// rather than during the query.
			ArrayExtensions.ForEach(tagsContainer.Query("tag").ToList().ToArray(), delegate(VisualElement el)
			{
				el.RemoveFromHierarchy();
			});
		}

		public void AddTags(List<CsTag> tags)
		{
			if (tags == null)
			{
				return;
			}
			foreach (CsTag tag in tags)
			{
				// A null or blank tag ends the whole loop, so any tags after it are not added.
				if (tag == null || string.IsNullOrWhiteSpace(tag.name))
				{
					return;
				}
				Label tagElement = new Label
				{
					name = "tag",
					style = 
					{
						fontSize = StyleKeyword.Null
					},
					text = "[" + tag.name + "]"
				};
				tagSizer.SetLabel(tagElement);
				float fontSize = tagElement.GetBufferSizeByHeight(20);
				// The measured size is applied only below 35; otherwise fontSize stays null and
				// the stylesheet size is used.
				if (fontSize < 35f)
				{
					tagElement.style.fontSize = new StyleLength(fontSize);
				}
				tagsContainer.Add(tagElement);
			}
		}

		public void CheckCustomStyles()
		{
			// Runs only when the panel is not constrained, is displayed and the custom property is
			// true. It then adds a StyleRule with false for the same property name.
			if (!isConstrained && base.resolvedStyle.display != DisplayStyle.None && (base.customStyle.TryGetValue(CHECK_CONSTRAINTS_PROPERTY, out var value) && value))
			{
				CheckConstraints();
				panel.visualTree.Add(new StyleRule(StylePropertyNames.CHECK_CONSTRAINTS, false));
			}
		}

		public void CheckConstraints()
		{
			// Constrained defaults: tags height cleared, subtitle shown, parent width 24 and
			// attribute "wider".
			if (isConstrained)
			{
				tagsContainer.style.height = StyleKeyword.Null;
				subTitle.style.display = DisplayStyle.Flex;
				base.parent.style.width = 24f;
				base.parent.style.SetAttr("context-info-expanded", "wider");
			}
			// The remaining checks run only when the element has the "constrained" class.
			if (!ClassListContains("constrained"))
			{
				return;
			}
			tagsContainer.style.height = 0;
			subTitle.style.display = DisplayStyle.None;
			parent.style.width = 25f;
			SetItemCategory(Current.ItemSubCategory);
			SetRarity(Current.Rarity);
			SetRecyclabilityState(Current);
			parent.style.SetAttr("context-info-expanded", null);
			if (Current.boosterType == null || Current.boosterType == ModuleBoosterType.None)
			{
				modifierContainer.style.display = DisplayStyle.None;
			}
			// Sample strings are measured, and the second value returned by GetTextSize is used as
			// the height.
			float bodyHeight = body.GetTextSize("*This is a body text with the expected body text and some extra text")[1];
			float headerHeight = header.Q<TextElement>("label-header").GetTextSize("Expected Header Text")[1];
			float subtitleHeight = subTitle.Q<TextElement>("label-header").GetTextSize("Subtitle Title Expected")[1];
			// Example: heights 40 + 20 + 15 = 75 against a resolved height of 120 give 0.625,
			// below 0.78, so the panel moves to width 50 with "largest". At 100 against 120 the
			// ratio is 0.83, so the method returns with width 25 and no attribute.
			if (!((bodyHeight + headerHeight + subtitleHeight) / base.resolvedStyle.height < 0.78f))
			{
				return;
			}
			SetItemCategory(Current.ItemSubCategory);
			SetRarity(Current.Rarity);
			SetRecyclabilityState(Current);
			if (!ShowModifierContainer())
			{
				modifierContainer.style.display = DisplayStyle.None;
			}
			else
			{
				modifierContainer.style.height = StyleKeyword.Null;
			}
			tagsContainer.style.height = StyleKeyword.Null;
			subTitle.style.display = DisplayStyle.None;
			parent.style.width = 50f;
			parent.style.SetAttr("context-info-expanded", "largest");
			isConstrained = false;
			float longBodyHeight = body.GetTextSize("This is a body text with the expected body text and some extra text [Surveillance]")[1];
			float largestHeaderHeight = header.Q<TextElement>("label-header").GetTextSize("Expected Header Text")[1];
			float largestSubtitleHeight = subTitle.Q<TextElement>("label-header").GetTextSize("Subtitle Title Expected")[1];
			// A second measurement uses a longer body. A ratio of 0.82 or more, e.g. 100 / 120,
			// switches the attribute to "widest" at the same width 50.
			if ((longBodyHeight + largestHeaderHeight + largestSubtitleHeight) / base.resolvedStyle.height >= 0.82f)
			{
				SetItemCategory(Current.ItemSubCategory);
				SetRarity(Current.Rarity);
				SetRecyclabilityState(Current);
				if (!ShowModifierContainer())
				{
					modifierContainer.style.display = DisplayStyle.None;
				}
				else
				{
					modifierContainer.style.height = StyleKeyword.Null;
				}
				tagsContainer.style.height = StyleKeyword.Null;
				subTitle.style.display = DisplayStyle.None;
				parent.style.width = 50f;
				parent.style.SetAttr("context-info-expanded", "widest");
			}
		}

		public void Dispose()
		{
			// Disposes every tag child that implements IDisposable, then kills tweener.
			foreach (VisualElement child in tagsContainer.Children())
			{
				(child as IDisposable)?.Dispose();
			}
			tweener?.Kill();
		}
	}
}
