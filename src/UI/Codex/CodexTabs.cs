/*
 * Builds and maintains the codex category tabs. Populate packs the main ribbon and, for each main
 * tab whose category has sub-categories listed in LiveResources, creates a separate sub-tab ribbon
 * inside subCategoryContainer. Picking a sub-tab resolves the sub-category by index and raises
 * OnSubCategorySelected. UpdateUnseen fades a marker in or out on each main tab according to
 * unseen-entry counts, and the default category's tab carries the total. Dispose kills the total
 * marker's tween.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Lore.Codex;
using ResourceAssets;
using UI.Core;
using UnityEngine.UIElements;

namespace UI.Codex
{
	public class CodexTabs : IDisposable
	{
		public Action<CodexCategory> OnSubCategorySelected;

		public TabsRibbon mainCategory;

		public List<TabsRibbon> subCategories = new List<TabsRibbon>();

		public VisualElement subCategoryContainer;

		public VisualElement mainUnseenMarker;

		public LabelCapitalizer capitalizer;

		public void Populate()
		{
			mainCategory.PackTabs();
			// The loop stops before index 0, so the first main tab never gets sub-tabs. Because it
			// walks from last to first, ribbons are added in reverse tab order.
			for (int count = mainCategory.tabs.Count - 1; count > 0; count--)
			{
				if (mainCategory.tabs[count].userData is CodexCategory category)
				{
					List<CodexCategory> defaultValue = LiveResources.GetDefaultValue<List<CodexCategory>>(category);
					if (defaultValue != null && defaultValue.Count > 0)
					{
						CreateSubCategoryTabs(category);
					}
				}
			}
		}

		public void CreateSubCategoryTabs(CodexCategory category)
		{
			TabsRibbon ribbon = new TabsRibbon();
			// If the new ribbon has an element named "ScrollView", it is hidden.
			ribbon.tabContainer.Q("ScrollView")?.SetDisplay(state: false);
			List<CodexCategory> defaultValue = LiveResources.GetDefaultValue<List<CodexCategory>>(category);
			int i = 0;
			int count = defaultValue.Count;
			while (i < count)
			{
				VisualElement tab = new VisualElement();
				tab.Add(new VisualElement { name = "tab" });
				tab.Q("tab").Add(new VisualElement { name = "header" });
				tab.Q("tab").style.flexBasis = StyleKeyword.Null;
				tab.Q("header").Add(CreateHeader(defaultValue[i].headerTextDefaultable));
				ribbon.AddTab(tab, defaultValue[i]);
				// This class is added on each pass but is wiped by ClearClassList below.
				ribbon.tabContainer.AddToClassList("blank");
				i++;
			}
			subCategories.Add(ribbon);
			subCategoryContainer.Add(ribbon.tabContainer);
			// Class list ends up as "sub-tab-header" plus one per-category class, the processed
			// category name followed by "-Sub".
			ribbon.tabContainer.ClearClassList();
			ribbon.tabContainer.AddToClassList("sub-tab-header");
			ribbon.tabContainer.AddToClassList(capitalizer.ProcessName(category.ToString()) + "-Sub");
			// The captured category lets the handler map the selected index back to a
			// sub-category.
			ribbon.OnTabSelection += delegate(int selectedIndex)
			{
				SubCategorySelected(category, selectedIndex);
			};
		}

		public void SubCategorySelected(CodexCategory category, int selectedIndex)
		{
			// The delegate is invoked directly, so a listener must be assigned. The index must
			// also lie within the category's sub-category list.
			OnSubCategorySelected(LiveResources.GetDefaultValue<List<CodexCategory>>(category)[selectedIndex]);
		}

		public VisualElement CreateHeader(DefaultableLocalizedString defaultableLocalizedString)
		{
			VisualElement header = new VisualElement();
			header.AddToClassList("tab-container");
			VisualElement unlockedMarker = new VisualElement();
			unlockedMarker.AddToClassList("codex-cat-unlocked-marker");
			unlockedMarker.Add(new VisualElement
			{
				name = "codex-cat-unlocked-indicator"
			});
			header.Add(unlockedMarker);
			header.Add(new LabelTranslate(defaultableLocalizedString.TranslationKey)
			{
				name = defaultableLocalizedString.TranslationKey.GetAttributeString()
			});
			return header;
		}

		public void UpdateUnseen()
		{
			// Starts as the separate main marker and is replaced by the tab whose category is the
			// default value, if there is one.
			VisualElement totalUnseenElement = mainUnseenMarker;
			foreach (Tab tab in mainCategory.tabs)
			{
				if (tab.userData != null && tab.userData is CodexCategory)
				{
					CodexCategory category = (CodexCategory)tab.userData;
					if (category == default(CodexCategory))
					{
						totalUnseenElement = tab;
						continue;
					}
					int unseenCount = CodexHelper.GetUnseenCountByCategory(category);
					List<CodexCategory> subCategoryList = LiveResources.GetDefaultValue<List<CodexCategory>>(category);
					// A tab's count is its own unseen entries plus those of each sub-category,
					// e.g. 2 plus sub-categories with 1 and 3 gives 6.
					if (category != default(CodexCategory) && subCategoryList.Count != 0)
					{
						for (int i = 0; i < subCategoryList.Count; i++)
						{
							unseenCount += CodexHelper.GetUnseenCountByCategory(subCategoryList[i]);
						}
					}
					SetUnseen(tab, unseenCount);
				}
			}
			// The total adds only the direct count of each other tab with user data; sub-category
			// counts are not included here.
			int totalUnseen = 0;
			for (int j = 0; j < mainCategory.tabs.Count; j++)
			{
				if (mainCategory.tabs[j] != totalUnseenElement && mainCategory.tabs[j].userData != null)
				{
					totalUnseen += CodexHelper.GetUnseenCountByCategory((CodexCategory)mainCategory.tabs[j].userData);
				}
			}
			SetUnseen(totalUnseenElement, totalUnseen);
		}

		public void SetUnseen(VisualElement header, int value)
		{
			// A call that arrives while the marker is fading is dropped, not queued.
			if (DOTween.IsTweening(header.Q("codex-cat-unlocked-marker")))
			{
				return;
			}
			// Fades in only when the count is positive and the inline display is None. Fades out
			// only when the count is zero or less and the resolved display is Flex. Any other case
			// changes nothing. SetUpdate(true) makes the fades ignore time scale.
			if (value > 0 && header.Q("codex-cat-unlocked-marker").style.display == DisplayStyle.None)
			{
				header.Q("codex-cat-unlocked-marker").style.display = DisplayStyle.Flex;
				DOTween.To(delegate(float x)
				{
					header.Q("codex-cat-unlocked-marker").style.opacity = x;
				}, header.Q("codex-cat-unlocked-marker").style.opacity.value, 1f, 0.15f).SetEase(Ease.Linear).SetUpdate(true);
			}
			else
			{
				if (value > 0 || header.Q("codex-cat-unlocked-marker").resolvedStyle.display != DisplayStyle.Flex)
				{
					return;
				}
				DOTween.To(delegate(float x)
				{
					header.Q("codex-cat-unlocked-marker").style.opacity = x;
				}, header.Q("codex-cat-unlocked-marker").style.opacity.value, 0f, 0.15f).SetEase(Ease.Linear).SetUpdate(true).onComplete = delegate
				{
					header.Q("codex-cat-unlocked-marker").style.display = DisplayStyle.None;
				};
			}
		}

		public void Dispose()
		{
			// complete: false stops the tween where it is rather than jumping to its end value.
			DOTween.Kill(mainUnseenMarker.Q("codex-cat-unlocked-marker"), complete: false);
		}
	}
}
