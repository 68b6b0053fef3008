/*
 * Wraps one objective for a sector. LoadObjective builds classifiers and missions from the
 * objective's definitions, and PrepareObjective and StartObjective begin their subscriptions.
 * EndObjective or UnloadObjective end them, and UnloadObjective also empties both lists. Only
 * IsMainObjective is sent over the network.
 */
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using Photon.Pun;
using System.Collections.Generic;

public class GameSessionSectorObjective : IPunSplitSerialize
{
    /// <summary>
    /// Must be set before LoadObjective, which copies it onto each objective classifier.
    /// </summary>
    public bool IsMainObjective = false;

    public List<Classifier> Classifiers = new List<Classifier>();
    public List<Mission> Missions = new List<Mission>();

    public Objective Objective;

    public bool isPrepared = false;

    public void LoadObjective(Objective objective)
    {
        Objective = objective;

        // Each built classifier and mission keeps a reference to the loaded objective.
        foreach (var objectiveClassifier in Objective.Classifiers)
        {
            objectiveClassifier.IsForMainObjective = IsMainObjective;
            var classifier = ClassifierFactory.FromObjectiveClassifier(objectiveClassifier);
            classifier.objective = this.Objective;
            Classifiers.Add(classifier);
        }

        foreach (var objectiveMission in Objective.Missions)
        {
            var mission = MissionFactory.FromObjectiveMission(objectiveMission);
            mission.objective = this.Objective;
            Missions.Add(mission);
        }
    }

    /// <summary>
    /// Ends subscriptions and then empties both lists; because LoadObjective appends, skipping this
    /// before a reload would leave duplicates.
    /// </summary>
    public void UnloadObjective()
    {
        foreach (var classifier in Classifiers)
        {
            classifier.EndSubscriptions();
        }
        Classifiers.Clear();

        foreach (var mission in Missions)
        {
            mission.EndSubscriptions();
        }
        Missions.Clear();
    }

    public void StartObjective()
    {
        foreach (var classifier in Classifiers)
        {
            classifier.StartSubscriptions();
        }

        foreach (var mission in Missions)
        {
            mission.StartSubscriptions();
        }
    }

    /// <summary>
    /// Prepares classifiers only; missions are untouched until StartObjective.
    /// </summary>
    public void PrepareObjective()
    {
        foreach (var classifier in Classifiers)
        {
            classifier.PrepareSubscriptions();
        }

        isPrepared = true;
    }

    /// <summary>
    /// Ends missions before classifiers and resets each classifier's CountersUpdateSent. Unlike
    /// UnloadObjective, it keeps both lists.
    /// </summary>
    public void EndObjective()
    {
        foreach(var mission in Missions)
        {
            mission.EndSubscriptions();
        }

        foreach (var classifier in Classifiers)
        {
            classifier.CountersUpdateSent = false;
            classifier.EndSubscriptions();
        }
    }

    /// <summary>
    /// ReadData must mirror this exactly: a single bool.
    /// </summary>
    public void WriteData(PhotonStream stream, PhotonMessageInfo info)
    {
        stream.SendNext(IsMainObjective);
    }

    public void ReadData(PhotonStream stream, PhotonMessageInfo info)
    {
        IsMainObjective = (bool)stream.ReceiveNext();
    }
}
