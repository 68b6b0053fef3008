using UI.Core;
using SYSALIN.Client.Player.Interactions;

public partial class ContextHoverData
{
    public ContextInfoViewModel ContextInfo;
    
    public ContextDisplay DisplayMode { get; set; }

    /// <summary>
    /// Plain texts and icon for a tooltip that has no view model.
    /// </summary>
    public string Label;
    public string Text;
    public string SubTitle;
    public UnityEngine.Sprite IconSprite;

    /// <summary>
    /// The style state of the tooltip (such as "bonus" or "penalty") and the icon shown when
    /// what it describes is locked.
    /// </summary>
    public string State;
    public UnityEngine.Sprite LockIconSprite;

    /// <summary>
    /// The item's own context, read when the tooltip opens, and the lock notice shown beside it.
    /// </summary>
    public System.Func<ContextInfoViewModel> ItemInfo;
    public ContextInfoViewModel LockInfo;

    /// <summary>
    /// What the tooltip shows first: the plain texts where set, else the item's context.
    /// </summary>
    public Section SourceInfo
    {
        get
        {
            ContextInfoViewModel item = ItemInfo?.Invoke() ?? ContextInfo;
            if (string.IsNullOrEmpty(Label) && string.IsNullOrEmpty(Text) && IconSprite == null && item == null)
            {
                return null;
            }

            return new Section
            {
                Title = new SectionText(!string.IsNullOrEmpty(Label) ? Label : item?.Header),
                Body = new SectionText(!string.IsNullOrEmpty(Text) ? Text : item?.Body),
                Icon = IconSprite != null ? IconSprite : item?.Icon
            };
        }
    }

    /// <summary>
    /// The further sections shown under the first: the lock notice, where there is one.
    /// </summary>
    public System.Collections.Generic.List<Section> AdditionalContexts
    {
        get
        {
            var sections = new System.Collections.Generic.List<Section>();
            if (LockInfo != null)
            {
                sections.Add(new Section
                {
                    Title = new SectionText(LockInfo.Header),
                    Body = new SectionText(LockInfo.Body),
                    Icon = LockInfo.Icon
                });
            }

            return sections;
        }
    }

    /// <summary>
    /// One titled block of a tooltip.
    /// </summary>
    public class Section
    {
        public SectionText Title;
        public SectionText Body;
        public UnityEngine.Sprite Icon;
    }

    /// <summary>
    /// A tooltip text; empty when it has no characters.
    /// </summary>
    public readonly struct SectionText
    {
        public readonly string Value;

        public SectionText(string value)
        {
            Value = value;
        }

        public bool IsEmpty => string.IsNullOrEmpty(Value);

        public override string ToString() => Value ?? string.Empty;
    }

    /// <summary>
    /// Display mode of each context info type that shows less than header, icon and body.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<System.Type, ContextDisplay> displayModes = new System.Collections.Generic.Dictionary<System.Type, ContextDisplay>();

    /// <summary>
    /// The mode set for the type or its nearest base type; header, icon and body when none is.
    /// </summary>
    public static ContextDisplay GetContextDisplayMode(System.Type type)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            if (displayModes.TryGetValue(t, out var mode))
                return mode;
        }
        return ContextDisplay.header | ContextDisplay.icon | ContextDisplay.body;
    }
        
    /// <summary>
    /// Flags start at 1 &lt;&lt; 1, so the value 1 is not a display mode.
    /// </summary>
    [System.Flags]
    public enum ContextDisplay
    {
        header = 1 << 1,
        icon = 1 << 2,
        body = 1 << 3
    }
}
