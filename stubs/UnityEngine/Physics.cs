// Stands in for the Unity engine: a transform that turns about z, and a 2D body that keeps what is
// set on it and sums the forces added to it. There is no physics simulation.
using System;

namespace UnityEngine {
    public class Transform {
        //Turn about z in degrees, counterclockwise
        private float m_angleZ;

        public void Rotate(Vector3 axis, float angle) {
            // Only turns about z are kept: the rocket lives in the xy plane.
            this.m_angleZ += axis.z * angle;
        }

        public Vector3 up {
            get {
                double radians = this.m_angleZ * Math.PI / 180.0;
                return new Vector3((float)-Math.Sin(radians), (float)Math.Cos(radians), 0);
            }
        }
    }

    public enum ForceMode2D {
        Force
    }

    public class Rigidbody2D : Component {
        public float drag;
        public float angularDrag;
        public float gravityScale;
        public float mass;
        public bool isKinematic;
        //Sum of the forces added; the host reads and clears it each step
        public Vector2 totalForce;

        public void AddForce(Vector2 force, ForceMode2D mode) {
            this.totalForce = this.totalForce + force;
        }
    }
}
