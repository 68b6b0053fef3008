using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Constraints put on a ship's rigidbody that remember the ones they replaced, to put them
    /// back.
    /// </summary>
    public class VelocityConstraint
    {
        private readonly Rigidbody _body;
        private readonly RigidbodyConstraints _previous;

        public VelocityConstraint(Rigidbody body, RigidbodyConstraints constraints)
        {
            _body = body;
            if (_body != null)
            {
                _previous = _body.constraints;
                _body.constraints = constraints;
            }
        }

        /// <summary>
        /// Gives the rigidbody back the constraints it had before.
        /// </summary>
        public void RevertConstraints()
        {
            if (_body != null)
            {
                _body.constraints = _previous;
            }
        }
    }
}
