using System.Collections.Generic;
using Gameplay.Quests;

/// <summary>
/// The sections of the running quest, in the order they were added. A new section becomes the
/// host's, and the next one when none is queued.
/// </summary>
public static class CurrentQuestBank
{
    public static readonly List<GameSessionSection> Sections = new List<GameSessionSection>();

    /// <summary>
    /// The sector index the last section was added at; -1 when none was given.
    /// </summary>
    public static int LastAddedAtSectorIndex { get; private set; } = -1;

    public static void AddSection(GameSessionSection section, int sectorIndex = -1)
    {
        Sections.Add(section);
        LastAddedAtSectorIndex = sectorIndex;

        GameSession session = GameSession.Instance;
        if (session == null)
            return;

        session.hostSection = section;
        if (session.nextSection == null)
        {
            session.SetNextSection(section);
        }
    }
}
