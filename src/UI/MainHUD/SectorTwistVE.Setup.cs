using System.Collections;
using SYSALIN.Client.Quests.SectorTwists;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    /// <summary>
    /// A twist's element made for the twist: its icon and label, and its coroutines run on the
    /// game's coroutine runner.
    /// </summary>
    public partial class SectorTwistVE
    {
        public SectorTwistVE(SectorTwist twist)
        {
            this.twist = twist;
            AddToClassList(SECTOR_TWIST_STYLE);
            AddToClassList(SECTOR_TWIST_CONTAINER);

            icon = new VisualElement();
            icon.AddToClassList(SECTOR_TWIST_ICON);
            Add(icon);

            label = new Label(twist.TwistInfo != null ? twist.TwistInfo.HeaderText : twist.name);
            label.AddToClassList(SECTOR_TWIST_LABEL);
            Add(label);

            RegisterCallback<AttachToPanelEvent>(AttachedToPanel);
            RegisterCallback<DetachFromPanelEvent>(DetachedFromPanel);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            CoroutineHelper.Current.RunCoroutine(routine);
        }
    }
}
