// Stand-in for Unity's 2D physics components and value types: RigidbodyType2D, Rigidbody2D,
// Collider2D, BoxCollider2D, CircleCollider2D, PolygonCollider2D, Collision2D, RaycastHit2D,
// and LayerMask.NameToLayer (which reads ProjectSettings/TagManager.asset). The simulation that
// moves bodies and sends contact messages is in Physics2D.cs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D type = RigidbodyType2D.Dynamic;
        internal Vector2 pendingForce;

        public Vector2 velocity;
        public float gravityScale = 1f;
        public float drag;
        public float mass = 1f;

        /// <summary>A body made Static stops: its velocity and pending forces are dropped.</summary>
        public RigidbodyType2D bodyType
        {
            get { return type; }
            set
            {
                type = value;
                if (value == RigidbodyType2D.Static)
                {
                    velocity = Vector2.zero;
                    pendingForce = Vector2.zero;
                }
            }
        }

        /// <summary>Force mode: at the next step velocity += force / mass × the step (0.02 s).</summary>
        public void AddForce(Vector2 force)
        {
            pendingForce = pendingForce + force;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[]
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };
    }

    /// <summary>What a collision message tells one object about the other one.</summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        /// <summary>True when the ray hit something.</summary>
        public static implicit operator bool(RaycastHit2D hit) { return !ReferenceEquals(hit.collider, null); }
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers;

        /// <summary>The layer number of a name in ProjectSettings/TagManager.asset next to the
        /// application, or -1 when no layer has that name (or the file is missing).</summary>
        public static int NameToLayer(string layerName)
        {
            if (layers == null) layers = ReadLayers();
            int layer;
            return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
        }

        // Unity's YAML: under "layers:" one "- Name" line per layer, the line's index being the
        // layer number; an unnamed layer is "- ". The list ends at the first line of another key.
        static Dictionary<string, int> ReadLayers()
        {
            var found = new Dictionary<string, int>();
            string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
            if (!File.Exists(path)) return found;
            bool inLayers = false;
            int index = 0;
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                if (!inLayers)
                {
                    inLayers = text == "layers:";
                    continue;
                }
                if (!text.StartsWith("-")) break;
                string layerName = text.Substring(1).Trim();
                if (layerName.Length > 0 && !found.ContainsKey(layerName)) found[layerName] = index;
                index++;
            }
            return found;
        }
    }
}
