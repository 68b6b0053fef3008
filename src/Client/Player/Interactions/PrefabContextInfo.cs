using UnityEngine;

namespace Client.Player.Interactions
{
    /// <summary>
    /// Context info of a prefab (a ship or an asteroid): the prefab itself and the skills its
    /// entity grants.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/ContextInfo/PrefabContextInfo")]
    public class PrefabContextInfo : ContextInfo
    {
        public GameObject prefab;

        public EntitySkills entitySkills = EntitySkills.None;
    }
}
