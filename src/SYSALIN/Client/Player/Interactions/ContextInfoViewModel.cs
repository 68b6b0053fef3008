using System;
using System.Collections.Generic;
using Client.Player.Interactions;
using SYSALIN.Game;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using Gameplay.Tags;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    #region CONTEXT INTERACTION INFO CLASSES

    
    [Serializable]
    public class RarityContextModifier : ContextInfoModifier {

        public bool manualRarity;
        public RarityType rarity;
        public AbstractCloneStarObject cloneStarObject;

        public RarityType pulledRarity;

        /// <summary>
        /// Pulls rarity from the asset database at init unless it is set manually. Pulled rarity is
        /// only filled for empty matter cube info; otherwise it stays at its default.
        /// </summary>
        public override void Init(GameObject go)
        {
            if (!manualRarity)
            {
                PullRarity(go);
            }
        }

        public override void Modify(ContextInfoViewModel c)
        {
            // Check if CloneStarObject overriding
            if (cloneStarObject != null)
            {
                c.Rarity = cloneStarObject.Rarity;
                return;
            }

            RarityType _rarity = manualRarity ? rarity : pulledRarity;

            c.Rarity = _rarity;
        }

        public void PullRarity(GameObject go)
        {
            if (GameAssets.S.TryGetContextInfoByGameObject(go, out ResourceAssets.FoundContextInfoResult result))
            {
                switch (result.Value)
                {
                    case EmptyMatterCubeItemInfo emcInfo:
                    {
                        pulledRarity = emcInfo.Rarity;
                        break;
                    }
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Readonly key/value pair with no constructor, so instances only ever hold null fields.
    /// </summary>
    public class ContextInfoParameter
    {
        public readonly string _key;
        public readonly string _value;

        public string Key => _key;
        public string Value => _value;
    }

    /// <summary>
    /// Data shown in an item hover tooltip.
    /// </summary>
    public partial class ContextInfoViewModel
    {
        public ContextInfoViewModel()
        {
        }

        /// <summary>
        /// A copy of the original model with the modifier applied to the copy; the original stays
        /// as it was.
        /// </summary>
        public ContextInfoViewModel(ContextInfoViewModel original, ContextInfoModifier modifier = null)
        {
            if (original != null)
            {
                foreach (var field in typeof(ContextInfoViewModel).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                {
                    field.SetValue(this, field.GetValue(original));
                }

                if (original.Tags != null)
                {
                    Tags = new List<CsTag>(original.Tags);
                }
            }

            modifier?.Modify(this);
        }

        public string Header;
        public string Body;
        public string Subtitle;
        public Sprite Icon;

        public RarityType Rarity;
        public PurchasableItemSubCategory ItemSubCategory;
        
        public List<CsTag> Tags;

        public bool CanBeRecycled;
        
        public bool IsLearnable;
        public bool IsLearned;
        public GUIDUnion _assetGuid;
        
        public CellModule Module;

        public bool IncludeChildStatCollections;

        /// <summary>
        /// Whether recycling the item is known to be possible; Unknown when the item never said.
        /// </summary>
        public enum Recyclability
        {
            Unknown,
            NonRecyclable,
            Recyclable
        }

        public Recyclability recyclability;

        /// <summary>
        /// The tag the recycler matches to decide whether the item dissolves into a learnable
        /// blueprint.
        /// </summary>
        public CsTag RecyclabilityTag;

        /// <summary>
        /// Second line under the header (a mutator's secondary name); null hides it.
        /// </summary>
        public string SecondaryName;

        /// <summary>
        /// Action text of a purchasable entry ("equip", "unlock", "Locked"...), shown as its name.
        /// </summary>
        public string Text;

        public EContextInfoState State;

        /// <summary>
        /// An override context always shows as affordable in shop lists.
        /// </summary>
        public bool Override;

        public ActivityViewModel[] Activities;

        /// <summary>
        /// The model behind the context (a weapon's view model for a turret).
        /// </summary>
        public object Data;

        public bool ShouldBeShown = true;

        public ModuleBoosterType? boosterType;

        /// <summary>
        /// Played when the context popup shows this model.
        /// </summary>
        public FMODUnity.EventReference sound;

        /// <summary>
        /// Runs when the popup stops showing this model.
        /// </summary>
        public Action FinishCallback = delegate { };

        public GUIDUnion AssetGuid
        {
            get => _assetGuid;
            set => _assetGuid = value;
        }

        public IResourceAssetContextInfo _source;

        public IResourceAssetContextInfo source
        {
            get => _source;
            set => _source = value;
        }


        /// <summary>
        /// Extra lines the modifiers add: what it costs or needs, and the stats it gives.
        /// </summary>
        public string CostsBlock;

        public System.Text.StringBuilder StatsBlock = new System.Text.StringBuilder();

        /// <summary>
        /// Short status texts shown on the left and right of the popup; null shows none.
        /// </summary>
        public string StatusTextLeft;

        public string StatusTextRight;

        /// <summary>
        /// The interaction prompt: the action as a whole, or its verb and noun.
        /// </summary>
        public string Action;

        public string Verb;

        public string Noun;

        /// <summary>
        /// The context info this model was made from.
        /// </summary>
        public ContextInfo contextInfo;

        /// <summary>
        /// The object in the world the model describes.
        /// </summary>
        public GameObject DataSource;

        /// <summary>
        /// Empties the texts the modifiers add.
        /// </summary>
        public void Clear()
        {
            CostsBlock = null;
            StatsBlock.Clear();
            StatusTextLeft = null;
            StatusTextRight = null;
        }

        public void Relocalize()
        {
        }

        public void OnBodyTextUpdated()
        {
        }

        /// <summary>
        /// The display mode is looked up by the runtime type, so a subclass can map to a different
        /// mode.
        /// </summary>
        public ContextHoverData.ContextDisplay GetDisplayMode()
        {
            return ContextHoverData.GetContextDisplayMode(GetType());
        }
    }
}
