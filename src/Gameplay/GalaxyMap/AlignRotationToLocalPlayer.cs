/*
 * Optionally moves this object to a fixed position on start. On request it turns the object about
 * the world vertical axis to cancel the local player's current yaw.
 */
using UnityEngine;

namespace Gameplay.GalaxyMap
{
    public class AlignRotationToLocalPlayer : MonoBehaviour
    {
        public Transform _transform;
        public Vector3 _position;
        public void Start()
        {
            _transform = transform;
            if (!_position.Equals(Vector3.zero))
            {
                _transform.position = _position;
            }
        }

        public void AlignToLocalPlayer()
        {
            _transform.rotation = Quaternion.identity;
            // For example, a player yaw of 90 gives a turn of -90 about Y, applied from identity.
            _transform.Rotate(0, -GameRoot.instance.LocalPlayer.actor.transform.eulerAngles.y, 0);
        }
    }
}
