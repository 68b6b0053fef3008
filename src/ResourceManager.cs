using System.Collections.Generic;
using ResourceAssets;
using UI.LoadoutTerminal;
using UnityEngine;

/// <summary>
/// The game's loaded resources at run time: the shop's purchasable items and craftables, the
/// players present, and asset lookups by id. It also runs coroutines for objects that have none.
/// </summary>
public partial class ResourceManager : MonoBehaviour
{
    private static ResourceManager _instance;

    /// <summary>
    /// The running manager; one is made on first use when the scene has none.
    /// </summary>
    public static ResourceManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject(nameof(ResourceManager)).AddComponent<ResourceManager>();
            }

            return _instance;
        }
    }

    public readonly Dictionary<GUIDUnion, PurchasableItem> PurchasableItems = new Dictionary<GUIDUnion, PurchasableItem>();

    public readonly Dictionary<GUIDUnion, ICraftableResourceAsset> Craftables = new Dictionary<GUIDUnion, ICraftableResourceAsset>();

    /// <summary>
    /// Items only bosses drop; the shop never lists them.
    /// </summary>
    public readonly HashSet<GUIDUnion> BossItems = new HashSet<GUIDUnion>();

    public Congregate congregate = new Congregate();

    public void Awake()
    {
        _instance = this;
    }

    public bool IsItemBossItem(GUIDUnion guid) => BossItems.Contains(guid);

    /// <summary>
    /// The carryable def with this id; null when the carryable container is not loaded or does
    /// not list it.
    /// </summary>
    public CarryableDef GetCarryableResourceAsset(GUIDUnion guid)
    {
        CarryableContainer container = CarryableContainer.Instance;
        return container != null ? container.Get(guid) : null;
    }

    /// <summary>
    /// The asset with this id as a T (a component of it for a prefab); null if none.
    /// </summary>
    public static T GetAsset<T>(GUIDUnion guid) where T : class
    {
        Object asset = GUIDUnion.GetAssetFromGUID(guid)?.Asset;
        if (asset is T value)
        {
            return value;
        }

        return asset is GameObject go ? go.GetComponent(typeof(T)) as T : null;
    }

    public static T GetAsset<T>(string guid) where T : class => GetAsset<T>(GUIDUnion.Parse(guid));

    /// <summary>
    /// The players present, by actor number.
    /// </summary>
    public class Congregate
    {
        public readonly Dictionary<int, SYSALIN.Game.Player.Player> PlayerManager = new Dictionary<int, SYSALIN.Game.Player.Player>();
    }
}
