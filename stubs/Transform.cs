// Stand-in for the game engine: transforms and the maths they use, in the engine's conventions
// (left-handed, y up, z forward, Euler angles applied z, then x, then y). It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world pose.
		public Transform parent {
			get { return up; }
			set {
				var p = position;
				var r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				// Only position and rotation are restored here, and localScale keeps its old
				// value, so the world scale changes under a scaled parent. Unity's parent setter
				// also adjusts localScale to keep the world scale.
				position = p;
				rotation = r;
			}
		}
		/// <summary>
		/// Scales are multiplied axis by axis and rotation is ignored. Unity derives lossyScale
		/// from the full world matrix, so the two differ for a rotated child of an unevenly scaled
		/// parent.
		/// </summary>
		public Vector3 lossyScale { get { return up is null ? localScale : Vector3.Scale(up.lossyScale, localScale); } }
		public Vector3 position {
			get { return up is null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition); }
			set {
				if (up is null) { localPosition = value; return; }
				var v = Quaternion.Inverse(up.rotation) * (value - up.position);
				var s = up.lossyScale;
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}
		public Quaternion rotation {
			get { return up is null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point) { LookAt(point, Vector3.up); }
		public void LookAt(Vector3 point, Vector3 worldUp)
		{
			var d = point - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);
		public static readonly Vector3 forward = new Vector3(0, 0, 1), up = new Vector3(0, 1, 0);

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return a * (1 / d); }
		// Equal within a hair's breadth, as in the engine.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
		const float Rad = (float)(Math.PI / 180);

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		static Quaternion Axis(float angle, float x, float y, float z)
		{
			float h = angle * Rad / 2, s = (float)Math.Sin(h);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(h));
		}
		public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		// Looks along forward with no roll; every caller passes the world up.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			var f = forward.normalized;
			// This stub never reads upwards, whereas Unity's LookRotation uses it to set the roll.
			// Here pitch comes from the height of the direction and yaw from its x and z.
			return Euler((float)Math.Asin(Mathf.Clamp(-f.y, -1, 1)) / Rad, (float)Math.Atan2(f.x, f.z) / Rad, 0);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = 1;
			if (d < 0) { d = -d; s = -1; }
			float wa = 1 - t, wb = t;
			if (d < 0.9995f) {
				double th = Math.Acos(d), sn = Math.Sin(th);
				wa = (float)(Math.Sin(wa * th) / sn);
				wb = (float)(Math.Sin(t * th) / sn);
			}
			wb *= s;
			var q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3((ex / Rad + 360) % 360, (ey / Rad + 360) % 360, (ez / Rad + 360) % 360);
			}
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
