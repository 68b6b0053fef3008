/*
 * Gives the hook event-like += and -= syntax for bool, byte and int reactions. Each operator
 * checks at run time whether the wrapped object is a ChangeResponsive of exactly that value type.
 * If it is not, or the target is null, the call leaves everything untouched.
 */
using System;

/// <summary>
/// What MemberReference.OnValueChange hands back: adding a reaction registers it on the referenced
/// ChangeResponsive value, removing it unregisters it. A reaction of another value type is ignored.
/// </summary>
public class MemberReferenceChangeHook
{
    private readonly object target;

    public MemberReferenceChangeHook(object target)
    {
        this.target = target;
    }

    /// <summary>
    /// Every operator returns the same hook, so a compound assignment such as hook += reaction
    /// stores the original instance back into the variable.
    /// </summary>
    public static MemberReferenceChangeHook operator +(MemberReferenceChangeHook hook, Action<bool> reaction) => hook.Add(reaction);

    public static MemberReferenceChangeHook operator -(MemberReferenceChangeHook hook, Action<bool> reaction) => hook.Remove(reaction);

    public static MemberReferenceChangeHook operator +(MemberReferenceChangeHook hook, Action<byte> reaction) => hook.Add(reaction);

    public static MemberReferenceChangeHook operator -(MemberReferenceChangeHook hook, Action<byte> reaction) => hook.Remove(reaction);

    public static MemberReferenceChangeHook operator +(MemberReferenceChangeHook hook, Action<int> reaction) => hook.Add(reaction);

    public static MemberReferenceChangeHook operator -(MemberReferenceChangeHook hook, Action<int> reaction) => hook.Remove(reaction);

    private MemberReferenceChangeHook Add<V>(Action<V> reaction) where V : IComparable
    {
        // A byte reaction on a ChangeResponsive<int>, for example, fails this match and is
        // silently skipped.
        if (target is ChangeResponsive<V> changeResponsive)
        {
            changeResponsive.OnChange += reaction;
        }

        return this;
    }

    private MemberReferenceChangeHook Remove<V>(Action<V> reaction) where V : IComparable
    {
        if (target is ChangeResponsive<V> changeResponsive)
        {
            changeResponsive.OnChange -= reaction;
        }

        return this;
    }
}
