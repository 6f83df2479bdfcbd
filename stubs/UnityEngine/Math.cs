// Stand-in for the Unity engine: Vector3, Quaternion and Color in Unity's convention (+Z forward,
// +Y up, angles in degrees), with System.Numerics doing the math.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Vector3, Quaternion and Color reduced to the members the scripts and tests call;
	/// each operation converts to System.Numerics and back, so results carry its float rounding.
	/// </summary>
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

		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal Num.Vector3 num
		{
			get { return new Num.Vector3(x, y, z); }
		}

		public Vector3 normalized
		{
			get
			{
				float length = num.Length();
				return length > 1e-5f ? this * (1f / length) : new Vector3();
			}
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return Num.Vector3.Distance(a.num, b.num);
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return Num.Vector3.Dot(a.num, b.num);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.num + b.num);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.num - b.num);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.num * d);
		}

		// Equal when closer than 1e-5, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return Num.Vector3.DistanceSquared(a.num, b.num) < 1e-10f;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 v && this == v;
		}

		public override int GetHashCode()
		{
			return num.GetHashCode();
		}
	}

	public struct Quaternion
	{
		Num.Quaternion q;

		Quaternion(Num.Quaternion q)
		{
			this.q = q;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(Num.Quaternion.Identity); }
		}

		// Rotates about z, then x, then y.
		public static Quaternion Euler(Vector3 euler)
		{
			float toRadians = MathF.PI / 180f;
			return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(euler.y * toRadians, euler.x * toRadians, euler.z * toRadians));
		}

		// Turns +Z to face forward with +Y kept up; a zero vector gives identity.
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward == new Vector3())
			{
				return identity;
			}
			Num.Vector3 z = Num.Vector3.Normalize(forward.num);
			// A forward straight up or down makes this cross product zero and the normalized axes
			// NaN here, where Unity still returns a rotation.
			Num.Vector3 x = Num.Vector3.Normalize(Num.Vector3.Cross(Num.Vector3.UnitY, z));
			Num.Vector3 y = Num.Vector3.Cross(z, x);
			return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(
				x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(Num.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.q * b.q);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return new Vector3(Num.Vector3.Transform(point.num, rotation.q));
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

		public static Color cyan
		{
			get { return new Color(0f, 1f, 1f, 1f); }
		}

		public static Color red
		{
			get { return new Color(1f, 0f, 0f, 1f); }
		}
	}
}
