using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// Per-run stats by name; a name without a stat reads as null.
    /// </summary>
    public class LotStatTable
    {
        private readonly Dictionary<string, LotStat> _stats = new Dictionary<string, LotStat>();

        public LotStat this[string name]
        {
            get => name != null && _stats.TryGetValue(name, out var stat) ? stat : null;
            set => _stats[name] = value;
        }
    }
}
