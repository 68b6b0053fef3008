/*
 * MonoBehaviour that drives the codex screen. Start waits for LoreManager.initialized, then builds
 * CodexTabs, CodexEntryList and CodexItem from the UIDocument's elements and links them: a sub-tab
 * choice lists that sub-category's entries, and a list choice shows the entry in the detail pane.
 * It then adds the main tabs, fills the sub-tabs, updates the unseen markers, waits a frame and
 * fades the logbook root in.
 */
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using Lore;
using Lore.Codex;
using ResourceAssets;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Codex
{
	public class CodexUI : MonoBehaviour
	{
		public VisualTreeAsset TabButton;

		public VisualTreeAsset listAsset;

		public CodexEntryList entryList;

		public CodexItem codexEntry;

		public VisualElement root;

		public CodexTabs codexTabs;

		public IEnumerator Start()
		{
			root = GetComponent<UIDocument>().rootVisualElement;
			while (!LoreManager.initialized)
			{
				yield return null;
			}
			codexTabs = new CodexTabs();
			codexTabs.capitalizer = new LabelCapitalizer();
			codexTabs.mainCategory = root.Q<TabsRibbon>();
			codexTabs.mainCategory.FinishCallback();
			codexTabs.subCategoryContainer = root.Q("sub-tabs-container");
			codexTabs.mainUnseenMarker = root.Q("codex-cat-unlocked-0");
			entryList = new CodexEntryList();
			entryList._codexEntryList = root.Q<ListView>();
			entryList._codexEntryList.selectionType = SelectionType.Single;
			entryList._codexEntryList.style.minWidth = 300f;
			entryList._codexEntryList.style.maxWidth = 300f;
			entryList._codexEntryList.visible = true;
			// Each row is a clone of listAsset with the "fill" class. bindItem reads the entry
			// from the document's first ListView, which is this same list.
			entryList._codexEntryList.makeItem = () => listAsset.CloneTree()
				.AddClasses("fill");
			entryList._codexEntryList.bindItem = delegate(VisualElement item, int index)
			{
				CodexEntry codexEntry = (CodexEntry)root.Q<ListView>().itemsSource[index];
				item.Q(null, "icon").style.backgroundImage = codexEntry.assetIcon.GetSpriteAsset();
				item.Q<TextElement>(null, "label-header").text = codexEntry.headerString.GetString();
			};
			// Stopping the wheel event keeps it from reaching other handlers; the list is scrolled
			// by the wheel's vertical delta instead.
			entryList._codexEntryList.RegisterCallback<WheelEvent>(delegate(WheelEvent evt)
			{
				evt.StopImmediatePropagation();
				entryList._codexEntryList.ScrollBy(evt.delta.y, centerOnItem: true);
			});
			entryList._codexEntryList.selectionChanged += entryList.ItemsSelected;
			entryList.OnEntrySelected += EntrySelected;
			codexEntry = new CodexItem();
			codexEntry.img = root.Q("image");
			codexEntry.header = root.Q<Label>("header");
			codexEntry.body = root.Q<Label>("body");
			codexEntry.scrollView = root.Q<ScrollView>();
			codexTabs.OnSubCategorySelected = SubCategorySelected;
			// Categories are sorted by order, and the default category and any whose
			// LoreCategoryMetaAttribute is flagged debug are dropped. In the editor, the isEditor
			// test drops every category, so no main tabs are added there.
			foreach (CodexCategory item in (from c in LiveResources.allDefaultValues.OfType<CodexCategory>()
				orderby c.order
				where c != default(CodexCategory) && !Application.isEditor
				let enumMemberInfo = c.GetEnumMemberInfo()
				let isDebug = enumMemberInfo.HasAttribute<LoreCategoryMetaAttribute>() && enumMemberInfo.GetAttribute<LoreCategoryMetaAttribute>().isDebug
				where !isDebug
				select c).ToList())
			{
				VisualElement tab = new Tab();
				// With a TabButton template the tab is cloned from it; without one it gets a
				// translated header label.
				if (TabButton != null)
				{
					TabButton.CloneTree(tab);
				}
				else
				{
					tab.Add(new LabelTranslate(item.headerString.GetDefaultableLocalizedKey())
					{
						name = "label-header"
					});
				}
				codexTabs.mainCategory.AddTab(tab, item);
			}
			codexTabs.Populate();
			codexTabs.UpdateUnseen();
			root.Q("details-page").AddToClassList("hidden-right");
			// Setting -1 leaves every sub-ribbon with nothing selected at the start.
			for (int i = 0; i < codexTabs.subCategories.Count; i++)
			{
				codexTabs.subCategories[i].selectedIndex = -1;
			}
			// Waits one frame before marking the root activated and starting the 0.5 second
			// fade-in.
			yield return null;
			root.Q("logbook-root").AddToClassList("activated");
			root.Q<TabsRibbon>()._content.FinishCallback();
			DOTween.To(delegate(float x)
			{
				root.Q("logbook-root").style.opacity = x;
			}, 0f, 1f, 0.5f).SetEase(Ease.Linear).SetUpdate(true);
			// 250 ms later, the first gamepad highlight element in the ribbon's content gets the
			// "btn-focus" class.
			codexTabs.mainCategory.tabContainer.schedule.Execute(delegate()
			{
				root.Q<TabsRibbon>()._content.Q<GamepadHighlightElement>().AddToClassList("btn-focus");
			}).StartingIn(250L);
		}

		public void OnDestroy()
		{
			// The null check covers destruction before Start has created codexTabs.
			codexTabs?.Dispose();
		}

		public void SubCategorySelected(CodexCategory subCategory)
		{
			entryList.Show(subCategory);
		}

		public void EntrySelected(CodexEntry a)
		{
			codexEntry.Show(a);
		}
	}
}
