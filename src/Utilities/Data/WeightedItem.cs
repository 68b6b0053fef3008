/*
 * Pairs an item of any type with a float weight.
 */
using Gameplay.NPC.AI;
using RSG;
using ResourceAssets;
using UI.SpriteRender;

namespace Utilities.Data
{
    public class WeightedItem<T>
    {
        public T Item;
        public float Weight;
    }
}
