/*
 * Smooths values toward targets once per frame. ETween's static Step methods move a fixed fraction
 * omega * Time.deltaTime of the remaining gap. Each DTween struct instead applies the
 * frame-rate-independent factor exp(-omega * dt), keeps the value in position and records the
 * change per second in velocity. The DTween structs are mutable values, so Step must be called on
 * a stored field or variable, not on a copy. The implicit conversions read only the current
 * position.
 */
using UnityEngine;

namespace Flask {
    public static class ETween {

        /// <summary>
        /// The fraction is not clamped: with omega 10 and dt 0.02 it is 0.2, so 20% of the gap is
        /// covered, and once omega * dt exceeds 1 the result lands past target.
        /// </summary>
        public static float Step(float current, float target, float omega)
            { float f = omega * Time.deltaTime; return current + (target - current) * f; }
        /// <summary>
        /// Mathf.DeltaAngle gives the shortest signed difference in degrees, so current 350 and
        /// target 10 step by +20 * f rather than -340 * f; the result is not wrapped and can leave
        /// 0..360.
        /// </summary>
        public static float StepAngle(float current, float target, float omega)
            { float f = omega * Time.deltaTime; return current + Mathf.DeltaAngle(current, target) * f; }

        public static Vector3 Step(Vector3 current, Vector3 target, float omega)
            { float f = omega * Time.deltaTime; return current + (target - current) * f; }

        public static Quaternion Step(Quaternion current, Quaternion target, float omega)
            { float f = omega * Time.deltaTime; return Quaternion.Lerp(current, target, f); }
    }

    public struct DTween {
        public float position;
        public float velocity;            // 現在速度(Δposition/Δt)
        public float omega;
        public DTween(float position, float omega) {this.position = position; this.velocity = 0f; this.omega = omega;}
        // 目標値に追従
        public void Step(float target) {
            // f is the share of the old gap that survives this frame: omega 2 over dt 0.5 gives
            // e^-1 ≈ 0.368, and two frames of 0.25 give the same total, so the rate of approach
            // does not depend on frame rate.
            float f = Mathf.Exp(-omega * Time.deltaTime);             // 移動量計算の係数
            float vel = position;
            position = position * f + target * (1f - f);
            // Example: position 0, target 10, omega 2 and dt 0.5 give position 6.32 and velocity
            // 12.64. With dt 0, f is 1 and position holds, but velocity becomes 0/0.
            velocity = (position - vel) / Time.deltaTime;
        }
        //自動キャスト・・初回Update()での目標地点を現在地点とする。
        public static implicit operator float(DTween m) { return m.position; }
    }

    public struct DTweenVector2 {
        public Vector2 position;
        public Vector2 velocity;            // 現在速度(Δposition/Δt)
        public float omega;
        public DTweenVector2(Vector2 position, float omega) {this.position = position; this.velocity = Vector2.zero; this.omega = omega;}
        public void Step(Vector2 target) {
            float f = Mathf.Exp(-omega * Time.deltaTime);
            Vector2 vel = position;
            position = position * f + target * (1f - f);
            velocity = (position - vel) / Time.deltaTime;
        }
        public static implicit operator Vector2(DTweenVector2 m) { return m.position; }
    }

    public struct DTweenVector3 {
        public Vector3 position;
        public Vector3 velocity;            // 現在速度(Δposition/Δt)
        public float omega;                    // 響きしろ
        public DTweenVector3(Vector3 position, float omega) {this.position = position; this.velocity = Vector3.zero; this.omega = omega;}
        // 目標値に追従
        public void Step(Vector3 target) {
            float f = Mathf.Exp(-omega * Time.deltaTime);             // 移動量計算の係数
            Vector3 vel = position;
            position = position * f + target * (1f - f);
            velocity = (position - vel) / Time.deltaTime;
        }
        public static implicit operator Vector3(DTweenVector3 m) { return m.position; }        //自動キャスト
    }

    public struct DTweenVector4 {
        public Vector4 position;
        public Vector4 velocity;
        public float omega;
        public DTweenVector4(Vector4 position, float omega) {this.position = position; this.velocity = Vector4.zero; this.omega = omega;}

        public void Step(Vector4 target) {
            float f = Mathf.Exp(-omega * Time.deltaTime);
            Vector4 vel = position;
            position = position * f + target * (1f - f);
            velocity = (position - vel) / Time.deltaTime;
        }
        public static implicit operator Vector4(DTweenVector4 m) { return m.position; }
    }

    public struct  DTweenQuaternion {
        public static Vector4 q2v(Quaternion q) { return new Vector4(q.x, q.y, q.z, q.w); }
        public QVUnion _rotation;
        public Vector4 velocity;            // 現在速度(Δpositioin/Δt)
        public float omega;                    // 響きしろ
        public Quaternion rotation {
            get { return _rotation.q; }
            set {    if(_rotation.v.Equals(q2v(value)) == false) _rotation.q = value; }
        }
        public DTweenQuaternion(Quaternion rotation, float omega) {
            this._rotation = new QVUnion { q = rotation };
            this.velocity = Vector4.zero;
            this.omega = omega;
        }
        public void Step(Quaternion target) {
            float dt = Time.deltaTime;
            float f = Mathf.Exp(-omega * dt);             // 移動量計算の係数
            Vector4 vel = _rotation.v;
            rotation = Quaternion.Slerp(rotation, target, 1f - f);
            // velocity is the per-component change of the four quaternion values per second, not
            // an angular velocity.
            velocity = (_rotation.v - vel) / dt;
        }
        public static implicit operator Quaternion(DTweenQuaternion m) { return m.rotation; }

        /// <summary>
        /// Explicit layout puts v and q at offset 0, so both name the same four floats in x, y, z,
        /// w order, and _rotation.v reads the current rotation as a Vector4 with no conversion.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
        public struct QVUnion {
            [System.Runtime.InteropServices.FieldOffset(0)] public Vector4 v;
            [System.Runtime.InteropServices.FieldOffset(0)] public Quaternion q;
        }
    }
}
