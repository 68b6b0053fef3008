using System.Collections.Generic;
using Gameplay.Quests;

/// <summary>
/// The networked side of the menus: the mutators the players vote for, kept with the quest.
/// </summary>
public class NetworkMainSingleton
{
    private static NetworkMainSingleton _instance;

    public static NetworkMainSingleton Instance => _instance ??= new NetworkMainSingleton();

    /// <summary>
    /// The votes for each mutator, by player actor number.
    /// </summary>
    public readonly Dictionary<GUIDUnion, HashSet<int>> MutatorVotes = new Dictionary<GUIDUnion, HashSet<int>>();

    /// <summary>
    /// The mutators saved for each quest with their vote counts.
    /// </summary>
    public readonly Dictionary<QuestAsset, Dictionary<GUIDUnion, int>> SavedMutators = new Dictionary<QuestAsset, Dictionary<GUIDUnion, int>>();

    public void Vote(GUIDUnion mutator, int actorNumber, bool vote)
    {
        if (!MutatorVotes.TryGetValue(mutator, out HashSet<int> voters))
            MutatorVotes[mutator] = voters = new HashSet<int>();
        if (vote)
            voters.Add(actorNumber);
        else
            voters.Remove(actorNumber);
    }

    /// <summary>
    /// Keeps the voted mutators (with their vote counts) for the active quest.
    /// </summary>
    public void SaveMutatorsAndVotesInQuestAsset()
    {
        QuestAsset quest = MainSingleton.Instance.QuestManager.ActiveQuestAsset;
        if (quest == null)
            return;

        var saved = new Dictionary<GUIDUnion, int>();
        foreach (KeyValuePair<GUIDUnion, HashSet<int>> pair in MutatorVotes)
        {
            if (pair.Value.Count > 0)
                saved[pair.Key] = pair.Value.Count;
        }
        SavedMutators[quest] = saved;
    }
}
