/*
 * A UI Toolkit label that shows an XP amount as text and switches the favor and animate style
 * classes. ClearData returns it to the empty state, with HasData false.
 */
using UnityEngine.UIElements;

/// <summary>
/// A label showing an XP amount of a rank or favor level reward.
/// </summary>
public class XpLabel : Label
{
    public const string FAVOR_STYLE = "xp-label--favor";
    public const string ANIMATE_STYLE = "xp-label--animate";

    public ulong Amount { get; private set; }

    public bool HasData { get; private set; }

    public void SetData(ulong amount, bool favor = false, bool animate = true)
    {
        Amount = amount;
        HasData = true;
        // An amount of 250 shows as "250 XP".
        text = amount + " XP";
        // Each call sets both classes outright, so a class left on by an earlier call is removed
        // when its flag is false.
        EnableInClassList(FAVOR_STYLE, favor);
        EnableInClassList(ANIMATE_STYLE, animate);
    }

    public void ClearData()
    {
        Amount = 0;
        HasData = false;
        text = string.Empty;
        RemoveFromClassList(FAVOR_STYLE);
        RemoveFromClassList(ANIMATE_STYLE);
    }

    /// <summary>
    /// Lets UXML documents create this label by its type name.
    /// </summary>
    public new class UxmlFactory : UxmlFactory<XpLabel, UxmlTraits>
    {
    }
}
