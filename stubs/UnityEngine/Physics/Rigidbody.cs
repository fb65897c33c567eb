// Stand-in for UnityEngine.Rigidbody (Unity engine): moves its transform by velocity, gravity and added forces in the fixed step; no collision response.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private Vector3 mVelocity;
        private Vector3 mAngularVelocity;
        private bool mIsKinematic;
        private float mMass = 1f;

        // Forces wait for the next fixed step, as in Unity: reading velocity right after AddForce shows the old value.
        private Vector3 mPendingVelocityChange;
        private Vector3 mPendingAcceleration;

        // How far the last fixed step moved the body (zero when kinematic); the overlap test sweeps along it.
        internal Vector3 lastStepMove;

        public Rigidbody()
        {
            PhysicsWorld.EnsureHooked();
        }

        public Vector3 velocity
        {
            get { return mVelocity; }
            set { mVelocity = value; }
        }

        // Radians per second, as in Unity.
        public Vector3 angularVelocity
        {
            get { return mAngularVelocity; }
            set { mAngularVelocity = value; }
        }

        public bool useGravity { get; set; } = true;

        public float angularDrag { get; set; } = 0.05f;

        public bool isKinematic
        {
            get { return mIsKinematic; }
            set
            {
                mIsKinematic = value;
                if (value)
                {
                    mPendingVelocityChange = Vector3.zero;
                    mPendingAcceleration = Vector3.zero;
                }
            }
        }

        public float mass
        {
            get { return mMass; }
            set { mMass = value > 1e-7f ? value : 1e-7f; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mIsKinematic)
            {
                return;
            }
            switch (mode)
            {
                case ForceMode.Force:
                    mPendingAcceleration += force / mMass;
                    break;
                case ForceMode.Acceleration:
                    mPendingAcceleration += force;
                    break;
                case ForceMode.Impulse:
                    mPendingVelocityChange += force / mMass;
                    break;
                case ForceMode.VelocityChange:
                    mPendingVelocityChange += force;
                    break;
            }
        }

        // One fixed step: forces, then gravity, then position and rotation (semi-implicit Euler).
        internal void Integrate(float dt, Vector3 gravity)
        {
            lastStepMove = Vector3.zero;
            if (mIsKinematic)
            {
                return;
            }
            Vector3 v = mVelocity + mPendingVelocityChange + mPendingAcceleration * dt;
            if (useGravity)
            {
                v += gravity * dt;
            }
            mPendingVelocityChange = Vector3.zero;
            mPendingAcceleration = Vector3.zero;
            mVelocity = v;

            Vector3 move = v * dt;
            if (move.x != 0f || move.y != 0f || move.z != 0f)
            {
                transform.position = transform.position + move;
                lastStepMove = move;
            }

            mAngularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
            float w = mAngularVelocity.magnitude;
            if (w > 1e-9f)
            {
                float degrees = w * dt * (float)(180.0 / Math.PI);
                transform.rotation = Quaternion.AngleAxis(degrees, mAngularVelocity / w) * transform.rotation;
            }
        }
    }
}
