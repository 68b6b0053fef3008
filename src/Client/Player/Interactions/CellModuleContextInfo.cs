using System.Collections.Generic;
using UnityEngine;

namespace Client.Player.Interactions
{
    /// <summary>
    /// Context info of a cell module: its effect cores cached by stat key and the skills it grants.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/ContextInfo/CellModuleContextInfo")]
    public class CellModuleContextInfo : ContextInfo
    {
        public Dictionary<string, EffectCore> cachedStats = new Dictionary<string, EffectCore>();

        public EntitySkills entitySkills = EntitySkills.None;
    }
}
