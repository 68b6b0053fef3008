using System.Collections.Generic;
using SYSALIN.Game.Scenarios;

/// <summary>
/// A sector as a quest generator uses it: its classifiers, their ids and the sector made ready.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The classifiers the sector's objectives watch.
    /// </summary>
    public readonly List<Classifier> classifier = new List<Classifier>();

    /// <summary>
    /// Gives each classifier without an id one made of the sector's index and its place, so the
    /// missions they start can be told apart across sectors.
    /// </summary>
    public void AssignMissionIds()
    {
        for (int i = 0; i < classifier.Count; i++)
        {
            if (classifier[i] != null && string.IsNullOrEmpty(classifier[i].Id))
            {
                classifier[i].Id = $"{SectorIndex}-{i}";
            }
        }
    }

    /// <summary>
    /// The sector, ready to be played: it holds its own content, so there is nothing to wait for.
    /// </summary>
    public GameSessionSector LoadAssetBlocking()
    {
        return this;
    }
}
