/*
 * Data asset describing an objective: its rewards, patrol spawner tag, the classifiers it runs and
 * its main mission. Objective uses mainMission's name to find MainMission and appends runtime
 * classifiers to the classifiers list.
 */
using SYSALIN.Game.Missions;
using SYSALIN.Rewards;
using ResourceAssets;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Client.Player.Interactions;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Objects;
using SYSALIN.Client.Utils;
using Gameplay.Tags;

namespace SYSALIN.Game.Scenarios
{
    [CreateAssetMenu(menuName = "SYSALIN/Objective")]
    public partial class ObjectiveData : ScriptableObject, ISelfReferencingResourceAsset
    {
        // Quest Properties
        public RewardConfiguration Rewards;
        public CsTag PatrolSpawnerTag;
        public ClassifierData initializeClassifier;

        [UnityEngine.SerializeField]
        public List<ClassifierData> classifiers;

        public MissionData mainMission;
        public ObjectiveMood ObjectiveMood;

        // Unique Properties
        [UnityEngine.SerializeField]
        public GUIDUnion assetGuid;

        /// <summary>
        /// A new PreviewContextInfo is built on each read, titled from the mood.
        /// </summary>
        public PreviewContextInfo ObjectiveInfo { [MethodImpl(MethodImplOptions.NoInlining)] get { return new PreviewContextInfo(ContextInfo.Create($"{ObjectiveMood} Objective", "")); } }
        public GUIDUnion ContainerGuid { [MethodImpl(MethodImplOptions.NoInlining)] get { return assetGuid; } [MethodImpl(MethodImplOptions.NoInlining)] set { assetGuid = value; } }
        public string DisplayName { [MethodImpl(MethodImplOptions.NoInlining)] get { return name; } }

        #region Public

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ClassifierData> GetAllClassifiers()
        {
            // Returns the live list, not a copy; Objective.AddClassifiersData appends to this same
            // list.
            return classifiers;
        }

        #endregion
    }
}
