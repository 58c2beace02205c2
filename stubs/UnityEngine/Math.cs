// Stand-in for the Unity engine's value types and maths: Vector2, Vector3, Quaternion, Color, Rect, Mathf,
// Random and AnimationCurve.
using System;

namespace UnityEngine
{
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
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")";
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

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public override string ToString()
		{
			return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")";
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : value > 1f ? 1f : value;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}

	public sealed class Random
	{
		static System.Random s_Random = new System.Random();

		public static int seed
		{
			set { s_Random = new System.Random(value); }
		}

		/// <summary>A whole number from min up to, not including, max (min when max is not above it).</summary>
		public static int Range(int min, int max)
		{
			return max > min ? s_Random.Next(min, max) : min;
		}
	}

	public sealed class AnimationCurve
	{
		float m_fTimeStart, m_fValueStart, m_fTimeEnd, m_fValueEnd;

		/// <summary>A curve from one key to the other that starts and ends at rest (smoothstep).</summary>
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve { m_fTimeStart = timeStart, m_fValueStart = valueStart, m_fTimeEnd = timeEnd, m_fValueEnd = valueEnd };
		}

		/// <summary>
		/// With equal start and end times this stub gives valueEnd, while Unity's EaseInOut keeps
		/// only the start key and gives valueStart.
		/// </summary>
		public float Evaluate(float time)
		{
			float t = m_fTimeEnd > m_fTimeStart ? Mathf.Clamp01((time - m_fTimeStart) / (m_fTimeEnd - m_fTimeStart)) : 1f;
			return m_fValueStart + (m_fValueEnd - m_fValueStart) * t * t * (3f - 2f * t);
		}
	}
}
