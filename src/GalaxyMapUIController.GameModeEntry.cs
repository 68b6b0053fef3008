using ResourceAssets;
using UI;
using UnityEngine.UIElements;

public partial class GalaxyMapUIController
{
    public partial class GameModeEntry
    {
        /// <summary>
        /// An entry of the game mode list built from its layout (GalaxyMapGamemodeEntry.uxml): its
        /// icon and header from the quest's context, its type label, the lock icon of a locked entry.
        /// A click shows the entry and picks its quest for the session, unless it is locked.
        /// </summary>
        public GameModeEntry(TemplateContainer layout, GamemodeType type, IResourceAssetContextInfo contextInfo, GalaxyMapUIController owner)
        {
            Entry = layout.Q<SelectableVE>() ?? new SelectableVE();
            Entry.bindingPath = new GUIDUnion(type.ToString());
            Icon = Entry.Q("Icon");
            LockIcon = Entry.Q("LockIcon");
            HeaderLabel = Entry.Q<Label>("Header");
            TypeLabel = Entry.Q<Label>("Type");
            GamemodeType = type;
            ContextInfo = contextInfo;

            Icon?.SetBackgroundImage(contextInfo);
            if (HeaderLabel != null && contextInfo != null)
            {
                ReLocalize();
            }

            if (TypeLabel != null)
            {
                TypeLabel.text = GetQuestType();
            }

            OnShown = type switch
            {
                GamemodeType.LoadoutChallenge => owner.SelectLoadoutChallengeQuest,
                GamemodeType.Survivor => owner.SelectSurvivorQuest,
                GamemodeType.Preserved => owner.SelectPreservedSession,
                _ => owner.SelectEndlessQuest
            };
            OnActivate = owner.ActivateShownGamemode;

            Entry.RegisterCallback<ClickEvent>(_ =>
            {
                LockIcon?.SetDisplay(Entry.lockedOverride);
                if (Entry.lockedOverride)
                {
                    return;
                }

                Show();
                OnShown?.Invoke();
            });
        }
    }
}
