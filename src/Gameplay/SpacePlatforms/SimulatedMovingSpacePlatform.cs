/*
 * Draws editor gizmos for a moving platform's collider maps: passive colliders in green and active
 * ones in blue, box colliders as wire cubes and capsule colliders through DrawCapsuleCollider;
 * other collider types are skipped.
 */
using UnityEngine;

namespace Gameplay.SpacePlatforms {
    public partial class SimulatedMovingSpacePlatform : MonoBehaviour {
        public MovingSpacePlatform MovingSpacePlatform;
        public void OnDrawGizmos() {
            Gizmos.color = Color.green;
            if (MovingSpacePlatform.simulationScene != null) {
                foreach (var col in MovingSpacePlatform.PassiveColliders.Values) {
                    if (col is BoxCollider boxCollider) {
                        var boxTransform = col.transform;
                        var newPos = boxTransform.position;
                        // The cube is centered on the collider's transform and sized by that
                        // transform's local scale, not by the box collider's own center or size.
                        Gizmos.DrawWireCube(newPos, boxCollider.transform.localScale);
                    } else if (col is CapsuleCollider sphereCol) {
                        DrawCapsuleCollider(sphereCol);
                    }
                }
                // The color switches once, so every active collider after this is blue.
                Gizmos.color = Color.blue;
                foreach (var col in MovingSpacePlatform.ActiveColliders.Values) {
                    if (col is BoxCollider boxCollider) {
                        var boxTransform = col.transform;
                        var newPos = boxTransform.position;
                        Gizmos.DrawWireCube(newPos, boxCollider.transform.localScale);
                    } else if (col is CapsuleCollider sphereCol) {
                        DrawCapsuleCollider(sphereCol);
                    }
                }
            }
        }

        public void DrawAllColliders() {
            Gizmos.color = Color.green;
            // Covers every collider on active objects under the platform, whether or not it is in
            // either map, all in green.
            foreach (var col in MovingSpacePlatform.GetComponentsInChildren<Collider>()) {
                if (col is BoxCollider boxCollider) {
                    var boxTransform = col.transform;
                    var newPos = boxTransform.position;
                    Gizmos.DrawWireCube(newPos, boxCollider.transform.localScale);
                } else if (col is CapsuleCollider sphereCol) {
                    DrawCapsuleCollider(sphereCol);
                }
            }
        }
    }
}
