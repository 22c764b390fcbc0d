// Plain stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the members that
// src/ calls, plus the host's side (fields the host assigns, getters it reads). The host, the example
// or a test, builds the components, sets Time each frame and calls Start, Update and OnDrawGizmos.
// Gizmos draws nothing: each draw is written to standard output as one line.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 && this == (Vector3)other;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    /// <summary>
    /// The host sets these each frame, as the engine does.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float time;
        public static float realtimeSinceStartup;
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// A whole number from min to max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "DrawSphere {0} {1} {2}", color, center, radius));
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine("DrawLine " + color + " " + from + " " + to);
        }
    }

    /// <summary>
    /// Holds texture offsets and scales by property name; the host reads them back.
    /// </summary>
    public class Material
    {
        private readonly Dictionary<string, Vector2> offsets;
        private readonly Dictionary<string, Vector2> scales;

        public Material()
        {
            offsets = new Dictionary<string, Vector2>();
            scales = new Dictionary<string, Vector2>();
        }

        public Material(Material source)
        {
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public void SetTextureOffset(string name, Vector2 offset)
        {
            offsets[name] = offset;
        }

        public void SetTextureScale(string name, Vector2 scale)
        {
            scales[name] = scale;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 offset;
            return offsets.TryGetValue(name, out offset) ? offset : new Vector2(0, 0);
        }

        public Vector2 GetTextureScale(string name)
        {
            Vector2 scale;
            return scales.TryGetValue(name, out scale) ? scale : new Vector2(1, 1);
        }
    }

    public class Renderer
    {
        /// <summary>
        /// The Material the host assigned; several renderers may share it.
        /// </summary>
        public Material sharedMaterial;
        private Material instance;

        /// <summary>
        /// This renderer's own copy, cloned from sharedMaterial on first use, and from then on its
        /// sharedMaterial too.
        /// </summary>
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material(sharedMaterial);
                    sharedMaterial = instance;
                }
                return instance;
            }
        }
    }

    /// <summary>
    /// The axes are the world's until the host sets others.
    /// </summary>
    public class Transform
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Vector3 up = new Vector3(0, 1, 0);
        public Vector3 right = new Vector3(1, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// The host assigns transform, renderer and name when it builds the component.
    /// </summary>
    public class MonoBehaviour
    {
        public Transform transform = new Transform();
        public Renderer renderer;
        public string name = "";
    }
}
