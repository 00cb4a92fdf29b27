// Plain stand-in for the Unity engine, which can't be had here: vectors, rotations and colours.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Vector2, this one has no arithmetic operators of its own, so sums are done on
	/// Vector3 after the implicit conversion.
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

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	/// <summary>
	/// This is empty, unlike Unity's Quaternion, which has x, y, z and w fields and members such as
	/// identity.
	/// </summary>
	public struct Quaternion
	{
	}

	/// <summary>
	/// Only the four-value constructor exists here, unlike Unity's Color, which also takes r, g and
	/// b alone and sets alpha to 1.
	/// </summary>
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
	}
}
