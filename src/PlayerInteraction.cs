using System;
using System.Collections.Generic;
using Client.Player.Interactions;

/// <summary>
/// The interactions a player is in now (a menu, a skip prompt...), in the order they began.
/// </summary>
public class PlayerInteraction
{
    private readonly List<InteractionInfo> active = new List<InteractionInfo>();

    public event Action<InteractionInfo> OnBegin;
    public event Action<InteractionInfo> OnEnd;

    public IReadOnlyList<InteractionInfo> Active => active;

    /// <summary>
    /// The interaction begun last and not ended; null when none.
    /// </summary>
    public InteractionInfo Current => active.Count > 0 ? active[active.Count - 1] : null;

    public bool IsIn(InteractionInfo info) => active.Contains(info);

    /// <summary>
    /// Begins the interaction once; beginning it again while it runs does nothing.
    /// </summary>
    public void Begin(InteractionInfo info)
    {
        if (info == null || active.Contains(info))
            return;

        active.Add(info);
        OnBegin?.Invoke(info);
    }

    public void End(InteractionInfo info)
    {
        if (active.Remove(info))
            OnEnd?.Invoke(info);
    }
}
