// Stand-in for Unity's Physics2D: global gravity, Raycast, and the simulation step that the
// frame loop runs after FixedUpdate (motion, push-out from solid colliders, trigger and
// collision messages). Colliders count as world-space axis-aligned boxes: their shape under the
// transform's lossyScale and z rotation, bounded. Everything runs in creation order.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -10);

        const float TouchDistance = 0.01f;
        const float MinPenetration = 1e-4f;
        const int PushPasses = 16;

        sealed class Contact
        {
            public Collider2D a;
            public Collider2D b;
            public bool trigger;
        }

        // Pairs touching at the end of the previous step: a before b in creation order, except that
        // a moving body's collider comes first against a static one (it hears of the contact first).
        static List<Contact> contacts = new List<Contact>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return Raycast(origin, direction, float.PositiveInfinity, -1);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            return Raycast(origin, direction, distance, -1);
        }

        /// <summary>The nearest collider along the ray within distance, on a layer in layerMask,
        /// triggers included; a ray starting inside a collider hits it at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var result = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            if (dir.x == 0 && dir.y == 0) return result;
            float nearest = float.PositiveInfinity;
            foreach (Collider2D c in Runtime.Live<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 min, max;
                if (!WorldBox(c, out min, out max)) continue;
                float t;
                if (RayHitsBox(origin, dir, distance, min, max, out t) && t < nearest)
                {
                    nearest = t;
                    result.collider = c;
                    result.distance = t;
                }
            }
            return result;
        }

        /// <summary>Back to the start state: default gravity, no remembered contacts.</summary>
        internal static void Reset()
        {
            gravity = new Vector2(0, -10);
            contacts = new List<Contact>();
        }

        /// <summary>One simulation step of dt seconds, then its trigger and collision messages.</summary>
        internal static void Step(float dt)
        {
            List<Rigidbody2D> bodies = Runtime.Live<Rigidbody2D>();
            foreach (Rigidbody2D body in bodies) Move(body, dt);

            var colliders = new List<Collider2D>();
            var owners = new List<Rigidbody2D>();
            foreach (Collider2D c in Runtime.Live<Collider2D>())
            {
                Vector2 min, max;
                if (!c.enabled || !WorldBox(c, out min, out max)) continue;
                colliders.Add(c);
                owners.Add(BodyOf(c));
            }

            PushOut(bodies, colliders, owners);
            SendContacts(colliders, owners);
        }

        static void Move(Rigidbody2D body, float dt)
        {
            if (body.bodyType == RigidbodyType2D.Dynamic)
            {
                Vector2 v = body.velocity + gravity * body.gravityScale * dt;
                v = v + body.pendingForce / body.mass * dt;
                v = v * (1f / (1f + body.drag * dt));
                body.velocity = v;
            }
            body.pendingForce = Vector2.zero;
            if (body.bodyType != RigidbodyType2D.Static)
            {
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }
        }

        /// <summary>The Rigidbody2D on the collider's object or its nearest ancestor, or null.</summary>
        static Rigidbody2D BodyOf(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }

        static bool IsStatic(Rigidbody2D body)
        {
            return body == null || body.bodyType == RigidbodyType2D.Static;
        }

        /// <summary>Each pass moves every dynamic body out of its deepest overlap with a solid
        /// collider of another object, along the shallower axis, and drops the velocity into it.
        /// Against another dynamic body each moves half the way. Passes repeat until nothing
        /// overlaps (at most PushPasses), so a body pressed into a floor and a wall leaves both.</summary>
        static void PushOut(List<Rigidbody2D> bodies, List<Collider2D> colliders, List<Rigidbody2D> owners)
        {
            for (int pass = 0; pass < PushPasses; pass++)
            {
                bool pushed = false;
                foreach (Rigidbody2D body in bodies)
                {
                    if (body.bodyType != RigidbodyType2D.Dynamic) continue;
                    float best = MinPenetration;
                    Vector2 bestShift = Vector2.zero;
                    Rigidbody2D bestOther = null;
                    for (int i = 0; i < colliders.Count; i++)
                    {
                        if (owners[i] != body || colliders[i].isTrigger) continue;
                        Vector2 aMin, aMax;
                        WorldBox(colliders[i], out aMin, out aMax);
                        for (int j = 0; j < colliders.Count; j++)
                        {
                            Collider2D other = colliders[j];
                            if (other.isTrigger || owners[j] == body || other.gameObject == colliders[i].gameObject) continue;
                            Vector2 bMin, bMax;
                            WorldBox(other, out bMin, out bMax);
                            float ox = Mathf.Min(aMax.x, bMax.x) - Mathf.Max(aMin.x, bMin.x);
                            float oy = Mathf.Min(aMax.y, bMax.y) - Mathf.Max(aMin.y, bMin.y);
                            float depth = Mathf.Min(ox, oy);
                            if (ox <= MinPenetration || oy <= MinPenetration || depth <= best) continue;
                            best = depth;
                            bestOther = owners[j];
                            if (ox < oy)
                                bestShift = new Vector2(aMin.x + aMax.x < bMin.x + bMax.x ? -ox : ox, 0);
                            else
                                bestShift = new Vector2(0, aMin.y + aMax.y < bMin.y + bMax.y ? -oy : oy);
                        }
                    }
                    if (best <= MinPenetration) continue;
                    pushed = true;
                    if (bestOther != null && bestOther.bodyType == RigidbodyType2D.Dynamic)
                    {
                        Shift(body, bestShift * 0.5f);
                        Shift(bestOther, bestShift * -0.5f);
                    }
                    else
                    {
                        Shift(body, bestShift);
                    }
                }
                if (!pushed) break;
            }
        }

        /// <summary>Moves the body by shift and drops its velocity against that direction.</summary>
        static void Shift(Rigidbody2D body, Vector2 shift)
        {
            body.transform.position = body.transform.position + (Vector3)shift;
            Vector2 v = body.velocity;
            if ((shift.x > 0 && v.x < 0) || (shift.x < 0 && v.x > 0)) v.x = 0;
            if ((shift.y > 0 && v.y < 0) || (shift.y < 0 && v.y > 0)) v.y = 0;
            body.velocity = v;
        }

        /// <summary>Pairs that overlap or touch, with at least one non-static body, get messages
        /// on both objects: a trigger pair OnTriggerEnter2D when it starts and OnTriggerExit2D when
        /// it ends; a solid pair OnCollisionEnter2D on its first step and OnCollisionStay2D after.
        /// The object of a moving body hears first when the other one is static.</summary>
        static void SendContacts(List<Collider2D> colliders, List<Rigidbody2D> owners)
        {
            int n = colliders.Count;
            var mins = new Vector2[n];
            var maxs = new Vector2[n];
            for (int i = 0; i < n; i++) WorldBox(colliders[i], out mins[i], out maxs[i]);

            var current = new List<Contact>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    if (IsStatic(owners[i]) && IsStatic(owners[j])) continue;
                    if (owners[i] != null && owners[i] == owners[j]) continue;
                    if (colliders[i].gameObject == colliders[j].gameObject) continue;
                    if (mins[i].x > maxs[j].x + TouchDistance || mins[j].x > maxs[i].x + TouchDistance) continue;
                    if (mins[i].y > maxs[j].y + TouchDistance || mins[j].y > maxs[i].y + TouchDistance) continue;
                    bool swap = IsStatic(owners[i]) && !IsStatic(owners[j]);
                    current.Add(new Contact { a = colliders[swap ? j : i], b = colliders[swap ? i : j], trigger = colliders[i].isTrigger || colliders[j].isTrigger });
                }
            }

            List<Contact> previous = contacts;
            contacts = current;
            foreach (Contact c in current)
            {
                bool known = Find(previous, c) != null;
                if (c.trigger)
                {
                    if (known) continue;
                    Deliver(c.a.gameObject, "OnTriggerEnter2D", c.b);
                    Deliver(c.b.gameObject, "OnTriggerEnter2D", c.a);
                }
                else
                {
                    string message = known ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Deliver(c.a.gameObject, message, new Collision2D(c.b));
                    Deliver(c.b.gameObject, message, new Collision2D(c.a));
                }
            }
            foreach (Contact c in previous)
            {
                if (!c.trigger || Find(current, c) != null) continue;
                Deliver(c.a.gameObject, "OnTriggerExit2D", c.b);
                Deliver(c.b.gameObject, "OnTriggerExit2D", c.a);
            }
        }

        static Contact Find(List<Contact> list, Contact c)
        {
            foreach (Contact k in list)
            {
                bool same = (ReferenceEquals(k.a, c.a) && ReferenceEquals(k.b, c.b)) || (ReferenceEquals(k.a, c.b) && ReferenceEquals(k.b, c.a));
                if (same && k.trigger == c.trigger) return k;
            }
            return null;
        }

        static void Deliver(GameObject go, string method, object arg)
        {
            if (go != null && go.activeInHierarchy) Runtime.Send(go, method, arg);
        }

        /// <summary>The collider's world bounds: its shape scaled by lossyScale, rotated by the z
        /// angle, placed at the transform's position, then bounded. False when it has no shape.</summary>
        static bool WorldBox(Collider2D c, out Vector2 min, out Vector2 max)
        {
            Transform t = c.transform;
            Vector2 center = t.position;
            Vector3 scale = t.lossyScale;
            var circle = c as CircleCollider2D;
            if (circle != null)
            {
                float r = circle.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
                min = center - new Vector2(r, r);
                max = center + new Vector2(r, r);
                return true;
            }

            Vector2[] shape = null;
            var box = c as BoxCollider2D;
            if (box != null)
            {
                float hx = box.size.x / 2, hy = box.size.y / 2;
                shape = new Vector2[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) };
            }
            var polygon = c as PolygonCollider2D;
            if (polygon != null) shape = polygon.points;

            min = max = center;
            if (shape == null || shape.Length == 0) return false;
            float angle = t.eulerAngles.z * Mathf.Deg2Rad;
            float cos = Mathf.Cos(angle), sin = Mathf.Sin(angle);
            min = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
            max = new Vector2(float.NegativeInfinity, float.NegativeInfinity);
            foreach (Vector2 p in shape)
            {
                float x = p.x * scale.x, y = p.y * scale.y;
                var w = new Vector2(center.x + x * cos - y * sin, center.y + x * sin + y * cos);
                min = new Vector2(Mathf.Min(min.x, w.x), Mathf.Min(min.y, w.y));
                max = new Vector2(Mathf.Max(max.x, w.x), Mathf.Max(max.y, w.y));
            }
            return true;
        }

        /// <summary>Slab test of a ray (unit dir) against a box; t is the entry distance, 0 when
        /// the origin is inside.</summary>
        static bool RayHitsBox(Vector2 o, Vector2 dir, float distance, Vector2 min, Vector2 max, out float t)
        {
            float near = 0f, far = distance;
            t = 0f;
            if (!Slab(o.x, dir.x, min.x, max.x, ref near, ref far)) return false;
            if (!Slab(o.y, dir.y, min.y, max.y, ref near, ref far)) return false;
            t = near;
            return true;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
            if (t1 > near) near = t1;
            if (t2 < far) far = t2;
            return near <= far;
        }
    }
}
