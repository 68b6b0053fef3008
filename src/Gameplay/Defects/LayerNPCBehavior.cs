using Gameplay.NPC.AI;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Defects
{
    /// <summary>
    /// An NPC (such as a turret) that is one layer of a larger object: the damage its orbit object
    /// takes is reported, with the attacker, to the defect damage controller above it.
    /// </summary>
    public class LayerNPCBehavior : MonoBehaviour
    {
        /// <summary>
        /// The NPC's AI controller on the same object.
        /// </summary>
        public NpcAI npcController;

        public OrbitObject _orbitObject;
        public DefectDamageController _defectDamageController;

        public void Awake()
        {
            if (npcController == null)
            {
                npcController = GetComponent<NpcAI>();
            }
        }

        public void OnEnable()
        {
            _orbitObject = GetComponent<OrbitObject>();
            _defectDamageController = GetComponentInParent<DefectDamageController>();
            if (_orbitObject != null)
            {
                _orbitObject.RawDamageReceived += OnRawDamageReceived;
            }
        }

        public void OnDisable()
        {
            if (_orbitObject != null)
            {
                _orbitObject.RawDamageReceived -= OnRawDamageReceived;
            }
        }

        public void OnRawDamageReceived(float damage, OrbitObject attacker)
        {
            if (_defectDamageController != null)
            {
                _defectDamageController.ReportAttacker(damage, attacker);
            }
        }
    }
}
