/*
 * When the object starts, activates a random starting set of defects for each cluster; the
 * DefectSystem on the same GameObject is filled in by Reset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay.Defects
{
    [RequireComponent(typeof(DefectSystem))]
    public class SpaceObjectDefectController : MonoBehaviour
    {
        [SerializeField] public DefectSystem defectSystem;
        [SerializeField] public List<DefectCluster> defectClusters;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            this.defectSystem = this.GetComponent<DefectSystem>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            foreach (var cluster in this.defectClusters)
            {
                this.InitializeCluster(cluster);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeCluster(DefectCluster cluster)
        {
            // Picks are random with replacement, and a pick that is already active is skipped, so
            // fewer than InitialDefectAmount may activate. For example, 3 picks from 2 defects can
            // activate 1 or 2.
            for (int i = 0; i < cluster.InitialDefectAmount; i++)
            {
                if (cluster.Defects.TryRandomElement(out Defect d) &&
                    !d.HasBeenActivated)
                {
                    d.StartDefectRepair();
                }
            }
        }

        [Serializable]
        public class DefectCluster
        {
            public int InitialDefectAmount;
            public List<Defect> Defects;
        }
    }
}
