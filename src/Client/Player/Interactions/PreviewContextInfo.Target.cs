using System;
using UnityEngine;

namespace Client.Player.Interactions
{
    public partial class PreviewContextInfo : IDisposable
    {
        /// <summary>
        /// The lattice cell the preview shows, zero when it shows no cell.
        /// </summary>
        public Vector3Int CellPosition;

        /// <summary>
        /// The lattice that holds the cell, or null.
        /// </summary>
        public Transform Lattice;

        /// <summary>
        /// The point the preview looks at.
        /// </summary>
        public Vector3 Point;

        /// <summary>
        /// The direction the preview is seen from.
        /// </summary>
        public Vector3 Normal;

        /// <summary>
        /// Where the viewer stood when the preview was made.
        /// </summary>
        public Vector3 ViewerPosition;

        /// <summary>
        /// The place in the world the preview is made for, when it shows no lattice cell.
        /// </summary>
        public Vector3 Origin;

        public int ScenarioKey;

        /// <summary>
        /// The key of the objective this preview belongs to.
        /// </summary>
        public int ObjectiveID;

        /// <summary>
        /// A preview of a lattice cell for one objective of a scenario.
        /// </summary>
        public PreviewContextInfo(Vector3Int cellPosition, Transform lattice, Vector3 point, Vector3 normal, Vector3 viewerPosition, int scenarioKey = 0, int objectiveKey = 0)
        {
            CellPosition = cellPosition;
            Lattice = lattice;
            Point = point;
            Normal = normal;
            ViewerPosition = viewerPosition;
            ScenarioKey = scenarioKey;
            ObjectiveID = objectiveKey;
        }

        /// <summary>
        /// A preview of a place in the world, seen from origin along normal.
        /// </summary>
        public PreviewContextInfo(Vector3Int cellPosition, Vector3 origin, Vector3 point, Vector3 normal, Vector3 viewerPosition)
            : this(cellPosition, null, point, normal, viewerPosition)
        {
            Origin = origin;
        }

        /// <summary>
        /// Destroys this preview context, made at run time.
        /// </summary>
        public void Dispose()
        {
            previewPrefab = null;
            Destroy(this);
        }
    }
}
