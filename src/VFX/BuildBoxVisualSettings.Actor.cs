using System;
using UnityEngine;
using UnityEngine.Playables;

namespace VFX
{
    /// <summary>
    /// What a build box's actor takes from the settings: the timeline and highlight prefabs with
    /// the timeline's local pose and the box's own mesh setup.
    /// </summary>
    public partial class BuildBoxVisualSettings
    {
        [SerializeField] public GameObject timelinePrefab;
        [SerializeField] public Vector3 timelinePos;
        [SerializeField] public Vector3 timelineRot;
        [SerializeField] public GameObject highlightPrefab;
        [SerializeField] public TimelinePlayback timelineTimeline = new TimelinePlayback();
        [SerializeField] public MeshSetup meshSetup;

        public partial struct MeshSetup
        {
            /// <summary>
            /// The closed box's meshes and the preview of the module it builds.
            /// </summary>
            public GameObject buildBoxMesh;
            public GameObject modulePreviewMesh;
        }

        /// <summary>
        /// A timeline to replay from a time: Play starts the director from there unless muted.
        /// </summary>
        [Serializable]
        public class TimelinePlayback
        {
            public PlayableDirector director;
            public double time;
            public bool muted;

            public void Play()
            {
                if (muted || director == null)
                {
                    return;
                }

                director.time = time;
                director.Play();
            }
        }
    }
}
