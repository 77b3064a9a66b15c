// Stands in for Unity: the value types that the scripts use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public void Normalize () {
			// Scales to length 1; a vector too short to have a direction becomes zero
			float length = (float) Math.Sqrt (x * x + y * y);
			x = length > 1e-5f ? x / length : 0;
			y = length > 1e-5f ? y / length : 0;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color {
		// Colours only shape what is rendered, and nothing is
		public Color (float r, float g, float b, float a) {
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public class RectOffset {
		// Padding only shapes what is rendered, and nothing is
		public RectOffset (int left, int right, int top, int bottom) {
		}
	}

	public static class Mathf {
		public static float Ceil (float f) {
			return (float) Math.Ceiling (f);
		}
	}
}
