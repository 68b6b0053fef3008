using System.Collections.Generic;
using SYSALIN.Game.Missions;

namespace SYSALIN.Game.Scenarios
{
    public partial interface IScenario
    {
        List<Mission> Missions { get; }
        List<GameSessionSector> Sectors { get; }
        /// <summary>
        /// The sector used when off-world. It can be reassigned.
        /// </summary>
        GameSessionSector OffWorldSector { get; set; }

        /// <summary>
        /// The scenario's state object of the given kind in the scene, or null.
        /// </summary>
        T GetState<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        /// <summary>
        /// Keeps content the scenario brings in while it runs (selections, object groups).
        /// </summary>
        void LoadDynamicContent(object content) => ScenarioContent.Add(this, content);

        /// <summary>
        /// Raised once at the end of every game frame while the scenario runs: the running
        /// game's after-frame event.
        /// </summary>
        event System.Action OnAfterFrame
        {
            add
            {
                if (ClientGame.Current != null) ClientGame.Current.OnAfterFrame += value;
            }
            remove
            {
                if (ClientGame.Current != null) ClientGame.Current.OnAfterFrame -= value;
            }
        }
    }
}
