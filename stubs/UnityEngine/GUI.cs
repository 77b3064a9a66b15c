// Stands in for Unity: the immediate-mode GUI keeps what a frame drew instead of drawing it.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		/// <summary>
		/// What the last frame drew, in order: "texture" with the texture's name, "label" or "button" with its text.
		/// </summary>
		public static List<(string kind, string text, Rect rect)> drawn = new List<(string, string, Rect)> ();
		internal static Vector2? click;

		public static void DrawTexture (Rect position, Texture2D image, ScaleMode scaleMode = ScaleMode.StretchToFill) {
			drawn.Add (("texture", image.name, position));
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			drawn.Add (("label", text, position));
		}

		public static bool Button (Rect position, string text) {
			drawn.Add (("button", text, position));
			return click.HasValue && position.Contains (click.Value);
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public bool wordWrap;
		public FontStyle fontStyle;
		public RectOffset padding;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public class GUIStyleState {
		public Color textColor;
		public Texture2D background;
	}

	public class Texture2D : Object {
		public TextureWrapMode wrapMode;

		public Texture2D (int width, int height) {
		}

		// No pixels are kept: nothing is rendered
		public void SetPixel (int x, int y, Color color) {
		}

		public void Apply () {
		}
	}

	public enum TextAnchor { MiddleCenter, LowerCenter }
	public enum FontStyle { Bold }
	public enum TextureWrapMode { Repeat }
	public enum ScaleMode { StretchToFill, ScaleToFit }
}
