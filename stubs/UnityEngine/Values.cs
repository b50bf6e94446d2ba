// A plain stand-in of the Unity engine, which can't run here: vectors, random numbers, frame time
// and input axes, with only the members that the game's scripts and the start call.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>A number from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>The time of the frame, which the start advances frame by frame.</summary>
    public static class Time
    {
        public static float time, deltaTime;
    }

    /// <summary>The input axes, set by the start and the tests in place of a keyboard.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>The axis as it was set: this stand-in does not smooth it.</summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    }
}
