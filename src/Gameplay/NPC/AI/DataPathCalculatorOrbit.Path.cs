using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class DataPathCalculatorOrbit
    {
        /// <summary>
        /// The points on the orbit that the ship flies through, in order; they move with the
        /// orbited target.
        /// </summary>
        [System.NonSerialized]
        public Vector3[] InterestPoints;

        /// <summary>
        /// How far from the orbit centre the orbit reaches; further out, the ship flies straight
        /// at the interest point before it turns to face the centre.
        /// </summary>
        public float PathLeeway;

        /// <summary>
        /// How close to an interest point counts as passing through it.
        /// </summary>
        public float PathDiameter;

        /// <summary>
        /// Degrees the next interest point lies ahead along the orbit once one is passed, when
        /// OrbitForwardDegrees is not set.
        /// </summary>
        public const float DEFAULT_STEP_DEGREES = 45f;

        private readonly FITowardsTarget _towardsInterestPoint = new FITowardsTarget();

        [System.NonSerialized]
        private NpcAI _ai;

        [System.NonSerialized]
        private int _currentPoint;

        [System.NonSerialized]
        private bool _hasCenter;

        /// <summary>
        /// The instructions that fly the path: towards the current interest point, facing the centre.
        /// </summary>
        public List<FlightInstruction> ExecuteInstructions => new List<FlightInstruction> { _towardsInterestPoint };

        public void Initialize(NpcAI ai)
        {
            _ai = ai;
            _towardsInterestPoint.Initialize(ai);
        }

        /// <summary>
        /// Moves the path with the orbit centre and steers at the current interest point; once it
        /// is passed, the next one (or, for a single point, one a step further along the orbit)
        /// is taken. Fails without interest points.
        /// </summary>
        public StateBehaviourRunStatus CalculatePath(Vector3 center)
        {
            if (InterestPoints == null || InterestPoints.Length == 0)
            {
                return StateBehaviourRunStatus.Failure;
            }

            if (_hasCenter)
            {
                Vector3 delta = center - ToPoint;
                for (int i = 0; i < InterestPoints.Length; i++)
                {
                    InterestPoints[i] += delta;
                }
            }
            ToPoint = center;
            _hasCenter = true;

            if (_ai != null)
            {
                FromPoint = _ai.AgentPosition;
            }

            _currentPoint = Mathf.Clamp(_currentPoint, 0, InterestPoints.Length - 1);
            Vector3 axis = OrbitWSPlaneNormal.sqrMagnitude > 0f ? OrbitWSPlaneNormal : Vector3.up;
            float step = OrbitForwardDegrees != 0f ? OrbitForwardDegrees : DEFAULT_STEP_DEGREES;
            Vector3 nextPoint = InterestPoints.Length > 1
                ? InterestPoints[(_currentPoint + 1) % InterestPoints.Length]
                : center + Quaternion.AngleAxis(step, axis) * (InterestPoints[0] - center);
            // A point is passed when the ship comes within PathDiameter of it, or is already as
            // near the next point as the point itself is.
            if (Vector3.Distance(FromPoint, InterestPoints[_currentPoint]) <= Mathf.Max(PathDiameter, 0.01f)
                || Vector3.Distance(FromPoint, nextPoint) <= Vector3.Distance(InterestPoints[_currentPoint], nextPoint))
            {
                if (InterestPoints.Length > 1)
                {
                    _currentPoint = (_currentPoint + 1) % InterestPoints.Length;
                }
                else
                {
                    InterestPoints[0] = nextPoint;
                }
            }

            _towardsInterestPoint.NearTarget = InterestPoints[_currentPoint];
            bool outsideOrbit = PathLeeway > 0f && Vector3.Distance(FromPoint, center) > PathLeeway;
            _towardsInterestPoint.FarTarget = outsideOrbit ? InterestPoints[_currentPoint] : center;
            return StateBehaviourRunStatus.Success;
        }

        public void Reset()
        {
            InterestPoints = null;
            _currentPoint = 0;
            _hasCenter = false;
        }

        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            int count = InterestPoints != null ? InterestPoints.Length : 0;
            stream.SendNext(count);
            for (int i = 0; i < count; i++)
            {
                stream.SendNext(InterestPoints[i]);
            }
            stream.SendNext(PathLeeway);
            stream.SendNext(PathDiameter);
            stream.SendNext(_currentPoint);
        }

        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            int count = (int)stream.ReceiveNext();
            InterestPoints = count > 0 ? new Vector3[count] : null;
            for (int i = 0; i < count; i++)
            {
                InterestPoints[i] = (Vector3)stream.ReceiveNext();
            }
            PathLeeway = (float)stream.ReceiveNext();
            PathDiameter = (float)stream.ReceiveNext();
            _currentPoint = (int)stream.ReceiveNext();
        }
    }
}
