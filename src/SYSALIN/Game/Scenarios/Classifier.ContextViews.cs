using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    public partial class Classifier
    {
        public partial class ClassifierContext
        {
            /// <summary>
            /// Who the classifier fired around: the triggering player and the id of the triggering
            /// object (else of the player); null when the context holds neither.
            /// </summary>
            public ContextEnvironment Environment =>
                ContainsKey(ClassifierContextParameter.TriggeringPlayer) || ContainsKey(ClassifierContextParameter.TriggeringOrbitObject)
                    ? new ContextEnvironment(this)
                    : null;

            /// <summary>
            /// What set the classifier off: the sector it happened in and the triggering object.
            /// </summary>
            public ContextTriggerCause TriggerCause => new ContextTriggerCause(this);

            /// <summary>
            /// The object that runs the action: the trigger's game object.
            /// </summary>
            public GameObject Executor => Trigger;
        }

        /// <summary>
        /// The triggering player and the id that keys state kept per trigger.
        /// </summary>
        public partial class ContextEnvironment
        {
            public readonly Player.Player m_player;
            public readonly ContextObjectId m_id;

            public ContextEnvironment(ClassifierContext context)
            {
                m_player = context.TryGetValue(ClassifierContextParameter.TriggeringPlayer, out var player) ? player as Player.Player : null;
                m_id = new ContextObjectId(context.ContainsKey(ClassifierContextParameter.TriggeringOrbitObject) ? context.OrbitObjectId : context.PlayerId);
            }
        }

        /// <summary>
        /// A network view id of the object (or player) that triggered a classifier.
        /// </summary>
        public readonly struct ContextObjectId
        {
            public readonly int m_value;

            public ContextObjectId(int value)
            {
                m_value = value;
            }

            public override string ToString() => m_value.ToString();

            /// <summary>
            /// The orbit object whose network view has this id; null when none has it.
            /// </summary>
            public SYSALIN.Space.OrbitObject GetOrbitObject()
            {
                var view = Photon.Pun.PhotonView.Find(m_value);
                return view != null ? view.GetComponent<SYSALIN.Space.OrbitObject>() : null;
            }
        }

        /// <summary>
        /// The sector a classifier fired in and the object that set it off.
        /// </summary>
        public class ContextTriggerCause
        {
            public readonly GameSessionSector m_gameSessionSector;
            public readonly GameObject gameObject;

            /// <summary>
            /// Where the triggering object was when the classifier fired.
            /// </summary>
            public readonly Vector3 m_objectOrigin;

            public ContextTriggerCause(ClassifierContext context)
            {
                m_gameSessionSector = context.CurrentSector;
                gameObject = context.Trigger;
                m_objectOrigin = context.OrbitObjectPosition;
            }
        }
    }
}
