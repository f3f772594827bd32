// Stand-in for the Unity engine, not Unity: vectors, colours and the assets that Resources loads.
namespace UnityEngine
{
    /// <summary>
    /// Unity's vectors and colours define a tolerant ==, while these structs declare no operators,
    /// so only Equals applies, and it compares the fields exactly.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() => $"({x}, {y})";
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

        public override string ToString() => $"({x}, {y}, {z})";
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

        public override string ToString() => $"({r}, {g}, {b}, {a})";
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }
}
