using System;
using System.Collections.Generic;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// What a payload's tooltip shows: its name, a short description and one line per stat.
    /// </summary>
    [Serializable]
    public class PayloadTooltipModel
    {
        public string EffectName;
        public string ShortDescription;
        public List<string> ListData = new List<string>();
    }

    public partial class PayloadMissileGameplayEffect
    {
        /// <summary>
        /// The tooltip data of this payload; null when it has none.
        /// </summary>
        public PayloadTooltipModel TooltipModel;
    }
}
