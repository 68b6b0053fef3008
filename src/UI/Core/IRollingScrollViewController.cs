/*
 * Contracts for a scroll view that binds data entries to reusable visual element roots. Each entry
 * fills a root's named elements and labels, and the controller rebinds a root to the entry at an
 * index. The controller also has PreRebind and PostRebind hooks and handles selecting and opening.
 */
using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial interface RollingScrollViewElement
    {
        void UpdateLocalizationStrings();
        void BindToVE(VisualElement elementRoot, Dictionary<string, VisualElement> ves, Dictionary<string, TextElement> labels, bool censor = false);
        void OnHover(VisualElement roomField, bool censor = false);
        
        /// <summary>
        /// Lets callers tell whether two entries stand for the same item.
        /// </summary>
        bool IsSameAs(RollingScrollViewElement other);
    }
    
    public partial interface IRollingScrollViewController
    {
        VisualTreeAsset EntryPrefab { get; set; }
        void RebindAt(int index, VisualElement elementRoot, Dictionary<string, VisualElement> ves, Dictionary<string, TextElement> labels, bool censor = false);
        void PreRebind();
        void PostRebind();
        void Select(VisualElement elementRoot);
        void OpenSelected();
    }
}
