// Stand-in for Unity's physics simulation step (Unity engine): moves rigidbodies, bounces a moving body off a still collider it hits (restitution only), then sends trigger and collision messages by overlap.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class PhysicsWorld
    {
        private const int MaxSweepSamples = 64;

        private sealed class Pair
        {
            public Collider a;
            public Collider b;
            public Rigidbody rbA;
            public Rigidbody rbB;
            public bool trigger;
        }

        // A pair of colliders by reference, in either order.
        private readonly struct PairKey : IEquatable<PairKey>
        {
            private readonly Collider mA;
            private readonly Collider mB;

            public PairKey(Collider a, Collider b)
            {
                mA = a;
                mB = b;
            }

            public bool Equals(PairKey other)
            {
                return (ReferenceEquals(mA, other.mA) && ReferenceEquals(mB, other.mB))
                    || (ReferenceEquals(mA, other.mB) && ReferenceEquals(mB, other.mA));
            }

            public override bool Equals(object obj)
            {
                return obj is PairKey && Equals((PairKey)obj);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(mA) ^ RuntimeHelpers.GetHashCode(mB);
            }
        }

        private struct Entry
        {
            public Collider collider;
            public Rigidbody rb;
            public Vector3 move;
            public Vector3 min;
            public Vector3 max;
        }

        private static Dictionary<PairKey, Pair> sTouching = new Dictionary<PairKey, Pair>();
        private static bool sHooked;

        internal static void EnsureHooked()
        {
            if (sHooked)
            {
                return;
            }
            sHooked = true;
            Engine.FixedStepHook += Step;
            Engine.ResetHook += Reset;
        }

        private static void Reset()
        {
            sTouching = new Dictionary<PairKey, Pair>();
            Physics.gravity = Physics.DefaultGravity;
        }

        private static void Step()
        {
            // The stand-in's loop runs one fixed step per frame, so the step covers the frame's scaled game time:
            // slow motion slows the ball as in Unity, and a paused game (timeScale 0) has no physics step.
            float dt = Time.deltaTime;
            // No OnTriggerStay or OnCollisionStay is ever sent for pairs that keep touching,
            // unlike Unity, which sends them each physics step while the pair touches.
            if (dt <= 0f)
            {
                return;
            }
            Vector3 gravity = Physics.gravity;
            foreach (Rigidbody rb in new List<Rigidbody>(Engine.Live<Rigidbody>()))
            {
                rb.Integrate(dt, gravity);
            }

            List<Entry> entries = new List<Entry>();
            foreach (Collider c in Engine.Live<Collider>())
            {
                if (!c.enabled)
                {
                    continue;
                }
                Entry e = new Entry();
                e.collider = c;
                e.rb = c.FindRigidbody();
                e.move = e.rb != null && !e.rb.isKinematic ? e.rb.lastStepMove : Vector3.zero;
                c.GetWorldBox(out e.min, out e.max);
                entries.Add(e);
            }

            HashSet<Collider> live = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
            foreach (Entry e in entries)
            {
                live.Add(e.collider);
            }

            Dictionary<PairKey, Pair> now = new Dictionary<PairKey, Pair>();
            List<KeyValuePair<Pair, Vector3>> entered = new List<KeyValuePair<Pair, Vector3>>();
            List<KeyValuePair<Entry, Entry>> bounces = new List<KeyValuePair<Entry, Entry>>();
            for (int i = 0; i < entries.Count; i++)
            {
                for (int j = i + 1; j < entries.Count; j++)
                {
                    Entry a = entries[i];
                    Entry b = entries[j];
                    if (a.rb == null && b.rb == null)
                    {
                        continue;
                    }
                    if (a.rb != null && ReferenceEquals(a.rb, b.rb))
                    {
                        continue;
                    }
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    bool dynamic = (a.rb != null && !a.rb.isKinematic) || (b.rb != null && !b.rb.isKinematic);
                    if (!trigger && !dynamic)
                    {
                        continue;
                    }
                    // The one that moved more is swept back along its path; the contact is where the other now stands.
                    if (b.move.sqrMagnitude > a.move.sqrMagnitude)
                    {
                        Entry swap = a;
                        a = b;
                        b = swap;
                    }
                    Vector3 contact;
                    if (!Touches(a, b, out contact))
                    {
                        continue;
                    }
                    // Two non-kinematic bodies that touch get no response here, only messages,
                    // unlike Unity, which pushes them apart.
                    if (!trigger && Still(b) && !Still(a))
                    {
                        bounces.Add(new KeyValuePair<Entry, Entry>(a, b));
                    }
                    else if (!trigger && Still(a) && !Still(b))
                    {
                        bounces.Add(new KeyValuePair<Entry, Entry>(b, a));
                    }
                    PairKey key = new PairKey(a.collider, b.collider);
                    Pair pair;
                    if (!sTouching.TryGetValue(key, out pair))
                    {
                        pair = new Pair();
                        pair.a = a.collider;
                        pair.b = b.collider;
                        pair.rbA = a.rb;
                        pair.rbB = b.rb;
                        pair.trigger = trigger;
                        entered.Add(new KeyValuePair<Pair, Vector3>(pair, contact));
                    }
                    now[key] = pair;
                }
            }

            foreach (KeyValuePair<Entry, Entry> bounce in bounces)
            {
                Bounce(bounce.Key, bounce.Value);
            }

            List<Pair> left = new List<Pair>();
            foreach (KeyValuePair<PairKey, Pair> kv in sTouching)
            {
                // Unity sends no exit message when a collider was disabled, destroyed or deactivated.
                if (!now.ContainsKey(kv.Key) && live.Contains(kv.Value.a) && live.Contains(kv.Value.b))
                {
                    left.Add(kv.Value);
                }
            }
            sTouching = now;

            foreach (KeyValuePair<Pair, Vector3> kv in entered)
            {
                Pair p = kv.Key;
                if (p.trigger)
                {
                    Send(p.a, p.rbA, "OnTriggerEnter", p.b);
                    Send(p.b, p.rbB, "OnTriggerEnter", p.a);
                }
                else
                {
                    ContactPoint[] contacts = { new ContactPoint(kv.Value) };
                    Send(p.a, p.rbA, "OnCollisionEnter", new Collision(p.b, contacts));
                    Send(p.b, p.rbB, "OnCollisionEnter", new Collision(p.a, contacts));
                }
            }
            foreach (Pair p in left)
            {
                if (p.trigger)
                {
                    Send(p.a, p.rbA, "OnTriggerExit", p.b);
                    Send(p.b, p.rbB, "OnTriggerExit", p.a);
                }
                else
                {
                    Send(p.a, p.rbA, "OnCollisionExit", new Collision(p.b, new ContactPoint[0]));
                    Send(p.b, p.rbB, "OnCollisionExit", new Collision(p.a, new ContactPoint[0]));
                }
            }
        }

        private static bool Still(Entry e)
        {
            return e.rb == null || e.rb.isKinematic;
        }

        // Unity's collision response, restitution only: the moving body is put back on the face of the still collider's
        // box it came through, and the part of its velocity into that face is turned back, scaled by the two materials'
        // bounciness as their combine modes give it. A body already resting inside is pushed out the nearest face.
        private static void Bounce(Entry body, Entry still)
        {
            Vector3 half = (body.max - body.min) * 0.5f;
            Vector3 center = (body.max + body.min) * 0.5f;
            Vector3 min = still.min - half;
            Vector3 max = still.max + half;
            Vector3 before = center - body.move;
            float length = body.move.magnitude;
            float distance;
            Vector3 normal;
            Vector3 at;
            if (length > 1e-9f && Collider.RaycastBox(before, body.move / length, min, max, out distance, out normal) && distance <= length)
            {
                at = before + body.move / length * distance;
            }
            else
            {
                float[] depth = { center.x - min.x, max.x - center.x, center.y - min.y, max.y - center.y, center.z - min.z, max.z - center.z };
                int face = 0;
                for (int i = 1; i < 6; i++)
                {
                    if (depth[i] < depth[face])
                    {
                        face = i;
                    }
                }
                if (depth[face] < 0f)
                {
                    return;
                }
                float sign = face % 2 == 0 ? -1f : 1f;
                normal = new Vector3(face / 2 == 0 ? sign : 0f, face / 2 == 1 ? sign : 0f, face / 2 == 2 ? sign : 0f);
                at = center + normal * depth[face];
            }
            Rigidbody rb = body.rb;
            rb.transform.position = rb.transform.position + (at - center);
            Vector3 v = rb.velocity;
            float into = Vector3.Dot(v, normal);
            if (into < 0f)
            {
                float bounciness = Combine(body.collider.material, still.collider.material);
                // Friction and spin are ignored. Unity also slows the part of the velocity along
                // the face by the materials' friction.
                rb.velocity = v - normal * ((1f + bounciness) * into);
            }
        }

        // Of two combine modes the one Unity ranks higher is used: Maximum, then Multiply, then Minimum, then Average.
        private static float Combine(PhysicMaterial a, PhysicMaterial b)
        {
            PhysicMaterialCombine mode = Rank(a.bounceCombine) >= Rank(b.bounceCombine) ? a.bounceCombine : b.bounceCombine;
            switch (mode)
            {
                case PhysicMaterialCombine.Maximum:
                    return Math.Max(a.bounciness, b.bounciness);
                case PhysicMaterialCombine.Multiply:
                    return a.bounciness * b.bounciness;
                case PhysicMaterialCombine.Minimum:
                    return Math.Min(a.bounciness, b.bounciness);
                default:
                    return (a.bounciness + b.bounciness) * 0.5f;
            }
        }

        private static int Rank(PhysicMaterialCombine mode)
        {
            return mode == PhysicMaterialCombine.Maximum ? 3 : mode == PhysicMaterialCombine.Multiply ? 2 : mode == PhysicMaterialCombine.Minimum ? 1 : 0;
        }

        // The message goes to the collider's GameObject and, when the rigidbody sits on a parent, to that one too.
        private static void Send(Collider target, Rigidbody rb, string method, object arg)
        {
            if (target == null)
            {
                return;
            }
            GameObject go = target.gameObject;
            SendTo(go, method, arg);
            if (rb != null && !ReferenceEquals(rb.gameObject, go))
            {
                SendTo(rb.gameObject, method, arg);
            }
        }

        private static void SendTo(GameObject go, string method, object arg)
        {
            if (go == null)
            {
                return;
            }
            try
            {
                go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Does a, swept along its move relative to b during the step, touch b? Samples are spaced finer than the two shapes.
        private static bool Touches(Entry a, Entry b, out Vector3 contact)
        {
            contact = Vector3.zero;
            Vector3 rel = a.move - b.move;
            Vector3 sweptMin = new Vector3(Math.Min(a.min.x, a.min.x - rel.x), Math.Min(a.min.y, a.min.y - rel.y), Math.Min(a.min.z, a.min.z - rel.z));
            Vector3 sweptMax = new Vector3(Math.Max(a.max.x, a.max.x - rel.x), Math.Max(a.max.y, a.max.y - rel.y), Math.Max(a.max.z, a.max.z - rel.z));
            if (!BoxesOverlap(sweptMin, sweptMax, b.min, b.max))
            {
                return false;
            }
            float distance = rel.magnitude;
            float spacing = Math.Max(0.005f, 0.9f * (Thickness(a) + Thickness(b)));
            int samples = distance > 0f ? Math.Min(MaxSweepSamples, Math.Max(1, (int)Math.Ceiling(distance / spacing))) : 1;
            for (int k = 1; k <= samples; k++)
            {
                Vector3 shift = rel * ((float)k / samples - 1f);
                if (TouchesAt(a, shift, b, out contact))
                {
                    return true;
                }
            }
            return false;
        }

        private static float Thickness(Entry e)
        {
            SphereCollider s = e.collider as SphereCollider;
            if (s != null)
            {
                return s.WorldRadius;
            }
            Vector3 size = e.max - e.min;
            return 0.5f * Math.Min(size.x, Math.Min(size.y, size.z));
        }

        // a moved by shift, b where it is: two spheres by their distance, a sphere against the other's shape, else world boxes.
        private static bool TouchesAt(Entry a, Vector3 shift, Entry b, out Vector3 contact)
        {
            SphereCollider sa = a.collider as SphereCollider;
            SphereCollider sb = b.collider as SphereCollider;
            if (sa != null && sb != null)
            {
                Vector3 ca = sa.WorldCenter + shift;
                float ra = sa.WorldRadius;
                Vector3 d = sb.WorldCenter - ca;
                float len = d.magnitude;
                contact = len > 1e-9f ? ca + d * (ra / len) : ca;
                return len <= ra + sb.WorldRadius;
            }
            if (sa != null)
            {
                Vector3 c = sa.WorldCenter + shift;
                contact = b.collider.ClosestWorldPoint(c);
                return (contact - c).magnitude <= sa.WorldRadius;
            }
            if (sb != null)
            {
                Vector3 c = sb.WorldCenter - shift;
                Vector3 p = a.collider.ClosestWorldPoint(c);
                contact = p + shift;
                return (p - c).magnitude <= sb.WorldRadius;
            }
            Vector3 amin = a.min + shift;
            Vector3 amax = a.max + shift;
            Vector3 lo = new Vector3(Math.Max(amin.x, b.min.x), Math.Max(amin.y, b.min.y), Math.Max(amin.z, b.min.z));
            Vector3 hi = new Vector3(Math.Min(amax.x, b.max.x), Math.Min(amax.y, b.max.y), Math.Min(amax.z, b.max.z));
            contact = (lo + hi) * 0.5f;
            return BoxesOverlap(amin, amax, b.min, b.max);
        }

        private static bool BoxesOverlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            return aMin.x <= bMax.x && aMax.x >= bMin.x
                && aMin.y <= bMax.y && aMax.y >= bMin.y
                && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }
    }
}
