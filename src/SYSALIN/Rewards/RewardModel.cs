using System;
using System.Runtime.CompilerServices;
using System.Text;
using Client.Player.Interactions;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Rewards
{
    [Serializable]
    public partial class RewardModel
    {
        public int Quantity;

        public GUIDUnion Source;

        /// <summary>
        /// What kind of reward this is; rewards made from an id are an achievement token when the
        /// id names an achievement and an unlock otherwise.
        /// </summary>
        public RewardTypes RewardType = RewardTypes.UNLOCK;

        public RewardModel()
        {
        }

        public RewardModel(GUIDUnion guid, int amount)
        {
            Guid = guid;
            Quantity = amount;
            AchievementContainer achievements = AchievementContainer.Instance;
            RewardType = achievements != null && achievements.HasAssetWithGuid(guid) ? RewardTypes.ACHIEVEMENT : RewardTypes.UNLOCK;
        }

        public RewardModel(RewardTypes rewardType, int amount)
        {
            RewardType = rewardType;
            Quantity = amount;
        }

        /// <summary>
        /// The same count as Quantity.
        /// </summary>
        public int Amount
        {
            get => Quantity;
            set => Quantity = value;
        }

        /// <summary>
        /// The rewarded asset's id as text, for logs.
        /// </summary>
        public string assetReference => Source.ToString();

        /// <summary>
        /// Setting a non-null value also refreshes itemRef; writing Source directly leaves itemRef
        /// stale.
        /// </summary>
        public GUIDUnion Guid
        {
            get => Source;
            set
            {
                Source = value;
                if (value != null)
                    InteractableItem.GetTaggedAssetReference(value, out itemRef);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [SerializeField]
        public ScriptableObjectRef itemRef;

        /// <summary>
        /// Fails with an exception, never returns null, when the source is null, empty or not found
        /// as a tagged asset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContextInfo GetContextInfo()
        {
            if (Source == null)
                throw new Exception("Source is null");
            if (Source.IsEmpty)
                throw new Exception("Empty Source Guid");
            var assetDef = Source.GetTaggedAsset(Source);
            if (assetDef == null)
                throw new Exception("Not in TaggedContent: " + Source);

            return Source.GetContextInfo();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Puts this reward into a shown reward list.
        /// </summary>
        public void Add(ListReward<RewardModel> list)
        {
            if (!list.Items.Contains(this))
                list.Items.Add(this);
        }

        /// <summary>
        /// Gives this reward to the local player only: it goes into the rewards of the local
        /// profile; without a loaded profile nothing is given.
        /// </summary>
        public void ActivateClientside()
        {
            SYSALIN.Profile.PlayerProfile.Instance?.Rewards?.AddItem(this);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            // Prints the id on one line and then the quantity followed by "x".
            sb.AppendLine(Guid.ToString());
            sb.Append(Quantity);
            sb.Append("x");
            return sb.ToString();
        }
    }
}
