// Stand-in for the game engine's immediate-mode GUI (the engine cannot run here): nothing is
// rendered; each call is recorded as one line of what the frame drew, and a button answers the
// click that the host fed for this frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(string name = "") { this.name = name; }
	}
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	[System.Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public float fixedWidth, fixedHeight;
	}

	public class GUISkin : Object
	{
		public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle(), horizontalScrollbarThumb = new GUIStyle();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin;
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static readonly Stack<Rect> clips = new Stack<Rect>();

		internal static void Reset()
		{
			color = Color.white;
			skin = null;
			offsets.Clear();
			clips.Clear();
		}

		static Rect Place(Rect r)
		{
			Vector2 o = offsets.Count > 0 ? offsets.Peek() : Vector2.zero;
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		static void Record(string what, Rect r, string text) => Host.drawn.Add($"{what} {Place(r)} \"{text}\" {color}");

		public static void Label(Rect position, string text) => Record("Label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text);

		public static bool Button(Rect position, string text) => Button(position, text, null);
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text);
			Vector2? click = Host.gui_click;
			if (click == null || !Place(position).Contains(click.Value) || (clips.Count > 0 && !clips.Peek().Contains(click.Value)))
				return false;
			Host.gui_click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, image ? image.name : "");
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => BeginScrollView(position, scrollPosition, viewRect, false, false);
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			Rect p = Place(position);
			clips.Push(p);
			offsets.Push(new Vector2(p.x - scrollPosition.x, p.y - scrollPosition.y));
			return scrollPosition;
		}
		public static void EndScrollView()
		{
			clips.Pop();
			offsets.Pop();
		}
	}
}
