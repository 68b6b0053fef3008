using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Quests
{
    /// <summary>
    /// The quest played in the scene, pointing at its scenario data.
    /// </summary>
    public class Quest : MonoBehaviour
    {
        public ScriptableObjectRef QuestDataRef = new ScriptableObjectRef();
    }
}
