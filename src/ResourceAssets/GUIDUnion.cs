using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using ResourceAssets;

/// <summary>
/// The id of a resource asset: a 64-bit value that is at once one long (Int1Union) and two ints,
/// Derived (the kind of asset, e.g. 4, 7, 8) and Instance (the asset within that kind). An id
/// built from a name ("SHIP-ENMY-COM-CUTES-01") takes a stable hash of the name and remembers
/// the name, so it prints back as it was written and parses to the same id on every machine.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Explicit)]
[JsonConverter(typeof(GUIDUnionJsonConverter))]
[TypeConverter(typeof(GUIDUnionTypeConverter))]
public partial struct GUIDUnion : IEquatable<GUIDUnion>, IComparable<GUIDUnion>
{
    /// <summary>The whole id as one number, as it is stored in custom properties.</summary>
    public enum GUIDType : long
    {
        None = 0
    }

    /// <summary>Rarity names that a weapon tag value starts with.</summary>
    public enum AssetRarity
    {
        Common,
        Uncommon,
        Rare,
        Epic,
        Legendary
    }

    [FieldOffset(0)] public long Int1Union;
    [FieldOffset(0), JsonIgnore] public int Instance;
    [FieldOffset(4), JsonIgnore] public int Derived;

    /// <summary>The whole 64-bit value again, for code that sends it over the network by reference.</summary>
    [FieldOffset(0), JsonIgnore] public long _inst;

    private static readonly Dictionary<long, string> Names = new Dictionary<long, string>();

    public static readonly GUIDUnion Empty = default;
    public static readonly GUIDUnion EMPTY = default;
    public static readonly GUIDUnion zero = default;
    /// <summary>An id that no asset ever has: all bits set.</summary>
    public static readonly GUIDUnion Invalid = new GUIDUnion(-1L);

    public static readonly GUIDUnion LiveSyncPowerbreaker = Parse("LIVE-SYNC-POWERBREAKER");
    public static readonly GUIDUnion Live1LiveSyncPb = Parse("LIVE1-LIVE-SYNC-PB");
    public static readonly GUIDUnion Live2LiveSyncPb = Parse("LIVE2-LIVE-SYNC-PB");
    public static readonly GUIDUnion Live3LiveSyncPb = Parse("LIVE3-LIVE-SYNC-PB");
    public static readonly GUIDUnion ShipPowerBattery = Parse("SHIP-POWER-BATTERY");

    public GUIDUnion(long value)
    {
        _inst = 0;
        Instance = 0;
        Derived = 0;
        Int1Union = value;
    }

    /// <summary>
    /// The id from its int form (see the int operator): Derived from the top 5 bits, Instance from
    /// the low 27, so a plain number below 2^27 stays that number.
    /// </summary>
    public GUIDUnion(int value) : this((int)((uint)value >> 27), value & 0x7FFFFFF)
    {
    }

    public GUIDUnion(GUIDType value) : this((long)value)
    {
    }

    /// <summary>An id of the given kind and number.</summary>
    public GUIDUnion(int derived, int instance)
    {
        _inst = 0;
        Int1Union = 0;
        Derived = derived;
        Instance = instance;
    }

    /// <summary>The id the asset carries; Empty for none.</summary>
    public GUIDUnion(ISelfReferencingResourceAsset asset)
    {
        _inst = 0;
        Instance = 0;
        Derived = 0;
        Int1Union = asset == null ? 0 : asset.ContainerGuid.Int1Union;
    }

    /// <summary>Parses the text as Parse does; null or empty text gives Empty.</summary>
    public GUIDUnion(string text)
    {
        _inst = 0;
        Instance = 0;
        Derived = 0;
        Int1Union = Parse(text).Int1Union;
    }

    /// <summary>The id as text: its name where it was made from one, else "Derived:Instance".</summary>
    public string Guid => ToString();

    /// <summary>The id as text, as Guid.</summary>
    public string guid => ToString();

    /// <summary>The id itself, for code that reads it as a wrapped value.</summary>
    public GUIDUnion Value => this;

    /// <summary>The id in the form the platform's DLC records use: its text.</summary>
    public string Redirect(DLCTag tag) => ToString();

    /// <summary>The id in the form it is sent over the network, which is the id itself.</summary>
    public GUIDUnion ToNetworkHack() => this;

    /// <summary>The kind part of the id (its Derived half) as a union type.</summary>
    public GUIDType unionType => (GUIDType)Derived;

    /// <summary>The id of the kind itself: the Derived half with no instance.</summary>
    public GUIDUnion Base => new GUIDUnion(Derived, 0);

    /// <summary>The whole 64-bit value.</summary>
    public long guidWidth => Int1Union;

    /// <summary>The id itself, for code that reads it as an asset's id.</summary>
    public GUIDUnion assetGUID => this;

    /// <summary>The id as text, the form the save files store.</summary>
    public string Id => ToString();

    /// <summary>Takes the id that the text names, as Parse reads it.</summary>
    public void Set(string id)
    {
        Int1Union = Parse(id).Int1Union;
    }

    public bool IsEmpty => Int1Union == 0;

    public bool IsInvalid => Int1Union == -1L;

    public bool IsUnassigned() => IsEmpty || IsInvalid;

    public static GUIDUnion InvalidGUID() => Invalid;

    /// <summary>Whether the left id is the right one.</summary>
    public static bool Lhs(GUIDUnion lhs, GUIDUnion rhs) => lhs.Int1Union == rhs.Int1Union;

    /// <summary>
    /// Reads "Derived:Instance", a whole number, or a name; a name maps to a stable 64-bit hash
    /// of its upper-case text with Derived kept positive, and is remembered for printing.
    /// </summary>
    public static GUIDUnion Parse(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return Empty;
        }

        text = text.Trim();
        int colon = text.IndexOf(':');
        if (colon > 0
            && int.TryParse(text.Substring(0, colon), NumberStyles.Integer, CultureInfo.InvariantCulture, out int derived)
            && int.TryParse(text.Substring(colon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int instance))
        {
            return new GUIDUnion(derived, instance);
        }

        if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long whole))
        {
            return new GUIDUnion(whole);
        }

        string name = text.ToUpperInvariant();
        ulong hash = 14695981039346656037UL;
        foreach (char c in name)
        {
            hash ^= c;
            hash *= 1099511628211UL;
        }

        var guid = new GUIDUnion((long)(hash & 0x7FFFFFFFFFFFFFFFUL));
        if (guid.IsEmpty)
        {
            guid = new GUIDUnion(1L);
        }

        lock (Names)
        {
            if (!Names.ContainsKey(guid.Int1Union))
            {
                Names[guid.Int1Union] = text;
            }
        }

        return guid;
    }

    public static GUIDUnion FromArray(int[] array)
    {
        if (array == null || array.Length < 2)
        {
            return Empty;
        }

        return new GUIDUnion(array[0], array[1]);
    }

    /// <summary>The two halves, Derived then Instance, as sent over the network.</summary>
    public int[] GetAsArray() => new[] { Derived, Instance };

    /// <summary>The id of an asset that knows its own id, or Empty.</summary>
    public static GUIDUnion From(ISelfReferencingResourceAsset asset) => asset == null ? Empty : asset.ContainerGuid;

    /// <summary>The id of a project object, through its own id or the containers that hold it.</summary>
    public static GUIDUnion From(UnityEngine.Object obj) => obj == null ? Empty : obj.GuidFromUnityObject();

    /// <summary>The registered def with this id, from whichever container holds it; null if none.</summary>
    public static IResourceAsset GetAssetFromGUID(GUIDUnion guid) => ResourceAssetContainerBase.FindAsset(guid);

    /// <summary>The name under which the object with this id is instantiated over the network.</summary>
    public string ToResourceName() => ToString();

    public bool Equals(GUIDUnion other) => Int1Union == other.Int1Union;

    public override bool Equals(object obj) => obj is GUIDUnion other && Equals(other);

    public override int GetHashCode() => Int1Union.GetHashCode();

    public int CompareTo(GUIDUnion other) => Int1Union.CompareTo(other.Int1Union);

    public override string ToString()
    {
        lock (Names)
        {
            if (Names.TryGetValue(Int1Union, out string name))
            {
                return name;
            }
        }

        return Derived.ToString(CultureInfo.InvariantCulture) + ":" + Instance.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>True for an assigned id; an empty or invalid id counts as unset.</summary>
    public static implicit operator bool(GUIDUnion guid) => !guid.IsUnassigned();

    /// <summary>
    /// The id in the int form an RPC sends it in: Derived (a kind below 32) in the top 5 bits,
    /// Instance (below 2^27) in the low 27; GUIDUnion(int) reads it back.
    /// </summary>
    public static explicit operator int(GUIDUnion guid) => (guid.Derived << 27) | (guid.Instance & 0x7FFFFFF);

    /// <summary>
    /// The id a self-referencing data asset carries; null gives Empty.
    /// </summary>
    public static implicit operator GUIDUnion(SelfReferencingScriptableObject asset) => asset == null ? Empty : asset.ContainerGuid;

    /// <summary>
    /// The id an object is listed under: its own id for a self-referencing asset, else the one
    /// its container holds it under; null gives Empty.
    /// </summary>
    public static GUIDUnion Of(UnityEngine.Object asset)
    {
        if (asset is ISelfReferencingResourceAsset selfReferencing)
        {
            return selfReferencing.ContainerGuid;
        }

        return From(asset);
    }

    public static bool operator ==(GUIDUnion a, GUIDUnion b) => a.Int1Union == b.Int1Union;

    public static bool operator !=(GUIDUnion a, GUIDUnion b) => a.Int1Union != b.Int1Union;

    public static bool operator <(GUIDUnion a, GUIDUnion b) => a.Int1Union < b.Int1Union;

    public static bool operator >(GUIDUnion a, GUIDUnion b) => a.Int1Union > b.Int1Union;

    public static bool operator <=(GUIDUnion a, GUIDUnion b) => a.Int1Union <= b.Int1Union;

    public static bool operator >=(GUIDUnion a, GUIDUnion b) => a.Int1Union >= b.Int1Union;
}
