// Stand-in for Unity's value types and static helpers (Vector2, Vector3, Color, Mathf, Time,
// Debug, WaitForSeconds): only the members that the project's code calls.
using System;

namespace UnityEngine
{
	public struct Vector2 : IEquatable<Vector2>
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public bool Equals(Vector2 other)
		{
			return x == other.x && y == other.y;
		}

		public override bool Equals(object other)
		{
			return other is Vector2 v && Equals(v);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3 : IEquatable<Vector3>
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

		/// <summary>
		/// Exact, field by field; Unity's Vector3 == also counts vectors less than about 1e-5 apart
		/// as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !a.Equals(b);
		}

		public bool Equals(Vector3 other)
		{
			return x == other.x && y == other.y && z == other.z;
		}

		public override bool Equals(object other)
		{
			return other is Vector3 v && Equals(v);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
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

		internal double[] Values()
		{
			return new double[] { r, g, b, a };
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}
	}

	public static class Time
	{
		public static float time
		{
			get { return (float)Engine.Now; }
		}

		public static float deltaTime
		{
			get { return Engine.FrameTime; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Report("log " + message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
