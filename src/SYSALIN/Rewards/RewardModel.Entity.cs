namespace SYSALIN.Rewards
{
    /// <summary>
    /// What a reward gives: its kind, the entity it gives, and for a route the route's controller.
    /// </summary>
    public partial class RewardModel
    {
        public RewardType Type;

        private EntityModel _value;

        /// <summary>
        /// The entity the reward gives; unless one was set, the unlock item its id names.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public EntityModel Value
        {
            get => _value ??= Source.IsUnassigned() ? null : new UnlockItemModel(new ResourceAssets.UnlockItemRef { GUID = Source });
            set => _value = value;
        }

        public RouteRewardController Controller;
    }

    /// <summary>
    /// The kinds of reward.
    /// </summary>
    public enum RewardType
    {
        Unlock,
        Cosmetic,
        Item,
        Route,
        Ship,
    }

    /// <summary>
    /// The kinds of entity a reward can give.
    /// </summary>
    public enum EntityType
    {
        Module,
        PowerCore,
        Pilot,
        Component,
        Ship,
        Unlock,
        Experience,
    }

    /// <summary>
    /// An entity a reward gives: its name, rarity and kind.
    /// </summary>
    public abstract class EntityModel
    {
        public string Name;

        public SYSALIN.Ship.Object.RarityType Rarity;

        public abstract EntityType Type { get; }
    }

    /// <summary>
    /// A ship of the fleet; its icon image is a resource path.
    /// </summary>
    public class BaseFleetShipModel : EntityModel
    {
        public FleetShipAssetInfo AssetInfo = new FleetShipAssetInfo();

        public override EntityType Type => EntityType.Ship;

        public class FleetShipAssetInfo
        {
            public string IconImage;
        }
    }

    /// <summary>
    /// A ship module as a reward; compiling it gives the module item.
    /// </summary>
    public class ItemModuleModel : EntityModel
    {
        public override EntityType Type => EntityType.Module;

        public ItemModule Compile() => new ItemModule(Name);
    }

    /// <summary>
    /// A power core as a reward; compiling it gives the power core item.
    /// </summary>
    public class PowerCoreItemModel : EntityModel
    {
        public override EntityType Type => EntityType.PowerCore;

        public PowerCoreItem Compile() => new PowerCoreItem(Name);
    }

    /// <summary>
    /// A component as a reward; compiling it gives the component item.
    /// </summary>
    public class ItemComponentModel : EntityModel
    {
        public override EntityType Type => EntityType.Component;

        public ItemComponent Compile() => new ItemComponent(Name);
    }

    /// <summary>
    /// A pilot as a reward.
    /// </summary>
    public class PilotModel : EntityModel
    {
        public override EntityType Type => EntityType.Pilot;
    }

    /// <summary>
    /// An unlock item as a reward: the name and rarity of the item its reference names (the id and
    /// Common while none is listed).
    /// </summary>
    public class UnlockItemModel : EntityModel
    {
        public UnlockItemModel(ResourceAssets.UnlockItemRef item)
        {
            Name = item.GetAssetName();
            Rarity = item.Rarity;
        }

        public override EntityType Type => EntityType.Unlock;
    }

    /// <summary>
    /// A compiled reward item, named as its loot.
    /// </summary>
    public abstract class LootItem
    {
        public readonly string LootName;

        protected LootItem(string lootName)
        {
            LootName = lootName ?? string.Empty;
        }
    }

    public class ItemModule : LootItem
    {
        public ItemModule(string lootName) : base(lootName) { }
    }

    public class PowerCoreItem : LootItem
    {
        public PowerCoreItem(string lootName) : base(lootName) { }
    }

    public class ItemComponent : LootItem
    {
        public ItemComponent(string lootName) : base(lootName) { }
    }

    /// <summary>
    /// The route a route reward opens.
    /// </summary>
    public class RouteRewardController
    {
        public RouteData data = new RouteData();

        public class RouteData
        {
            public string routeName;
        }
    }
}
