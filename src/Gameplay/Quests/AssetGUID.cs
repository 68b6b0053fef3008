using ResourceAssets;

namespace Gameplay.Quests
{
    /// <summary>
    /// An asset's id as four ints, the form quest parameters are sent in over the network: the
    /// GUIDUnion's two halves (Derived, Instance) followed by two zeros.
    /// </summary>
    public struct AssetGUID
    {
        public const int LENGTH = 4;

        public int[] guid;

        public static AssetGUID From(GUIDUnion union)
        {
            var halves = union.GetAsArray();
            return new AssetGUID { guid = new[] { halves[0], halves[1], 0, 0 } };
        }

        /// <summary>
        /// The GUIDUnion the first two ints stand for; Empty when there are fewer.
        /// </summary>
        public GUIDUnion ToGUIDUnion() => GUIDUnion.FromArray(guid);
    }
}
