/*
 * Wheel item asset that pairs a ping definition with target finders; SerializeReference lets that
 * list hold different PingTargetFinder subtypes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI.Ping
{
    [CreateAssetMenu(fileName = "PingAction", menuName = "ScriptableObjects/PingAction")]
    public partial class PingAction : ScriptableObject, WheelItem
    {
        public PingDefinition PingDef;

        [SerializeReference]
        public List<PingTargetFinder> TargetFinders;
    }
}
