using System;
using Gameplay.Quests;

/// <summary>
/// GameSession's quest sections as the endless quest streams them: the section the players are
/// in, the one queued next and the one the host made last, with notices of each switch.
/// </summary>
public partial class GameSession
{
    public GameSessionSection currentSection;

    public GameSessionSection nextSection;

    public GameSessionSection hostSection;

    public EndlessQuest endlessQuest;

    public int currentSectorIndex;

    /// <summary>
    /// Raised with the previous, the current and the next section when the next section changes.
    /// </summary>
    public event Action<GameSessionSection, GameSessionSection, GameSessionSection> onNextSectionSwitch;

    /// <summary>
    /// Raised with the previous, the current and the next section when the players move on to
    /// the next section.
    /// </summary>
    public event Action<GameSessionSection, GameSessionSection, GameSessionSection> onCurrentSectionSwitch;

    public void SetNextSection(GameSessionSection section)
    {
        GameSessionSection previous = nextSection;
        nextSection = section;
        onNextSectionSwitch?.Invoke(previous, currentSection, nextSection);
    }

    /// <summary>
    /// The players move on to the queued section.
    /// </summary>
    public void SwitchToNextSection()
    {
        GameSessionSection previous = currentSection;
        currentSection = nextSection;
        onCurrentSectionSwitch?.Invoke(previous, currentSection, nextSection);
    }
}
