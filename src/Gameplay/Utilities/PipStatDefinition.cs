/*
 * Pairs a base stat with its pip stat, holding each stat type as an int next to its modifiable
 * value.
 */
namespace Gameplay.Utilities
{
    public class PipStatDefinition  
    {
        public int PipStatType;
        public ModifiablePrimitive PipStat;
        public ModifiablePrimitive BaseStat;
        public int BaseStatType;

        /// <summary>
        /// Sets only the two type ids; both value fields stay unset.
        /// </summary>
        public PipStatDefinition(StatType baseType, StatType pipType)
        {
            BaseStatType = (int)baseType;
            PipStatType = (int)pipType;
        }
    }
}
