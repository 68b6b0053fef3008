namespace Gameplay.Utilities
{
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Fills a stat collection from its holder: every StatBase that the holder keeps in a field
    /// (one stat, a list or an array) is registered under its type id.
    /// </summary>
    public static class StatLoaderSacrament
    {
        public static void GetStatsFromHolder(IStatCollectionHolder holder, StatCollection collection)
        {
            if (holder == null || collection == null)
            {
                return;
            }

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var field in holder.GetType().GetFields(flags))
            {
                var value = field.GetValue(holder);
                if (value is StatBase single)
                {
                    Register(single, collection);
                }
                else if (value is IEnumerable<StatBase> many)
                {
                    foreach (var stat in many)
                    {
                        Register(stat, collection);
                    }
                }
            }
        }

        public static void Register(StatBase stat, StatCollection collection)
        {
            if (stat?.Data == null)
            {
                return;
            }

            var data = stat.Data;
            collection.RegisterStat(stat.Type, ref data);
        }
    }
}
