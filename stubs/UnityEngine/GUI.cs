// Stand-in for Unity's immediate-mode GUI. Nothing is drawn: every call of a pass is recorded
// (kind, rect on screen, texture or style background, text, rotation) so the host can print the
// screen, and a button returns true when the host's click for this frame lies in it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUICall
	{
		public string kind;
		public Rect rect;
		public Texture texture;
		public string text;
		public float rotation;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static Color backgroundColor = Color.white;
		/// <summary>The calls of the last pass.</summary>
		public static readonly List<GUICall> Calls = new List<GUICall>();
		/// <summary>The host's click for this frame, in GUI coordinates (origin top left).</summary>
		public static Vector2? click;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 origin;

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var rect = Record("Button", position, style.normal.background, text);
			if (click == null || !rect.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static void Box(Rect position, string text, GUIStyle style) => Record("Box", position, style.normal.background, text);

		public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, style.normal.background, text);

		public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, image, null);

		public static void BeginGroup(Rect position)
		{
			groups.Push(origin);
			origin = new Vector2(origin.x + position.x, origin.y + position.y);
		}

		public static void EndGroup() => origin = groups.Pop();

		static Rect Record(string kind, Rect position, Texture texture, string text)
		{
			var rect = new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height);
			Calls.Add(new GUICall { kind = kind, rect = rect, texture = texture, text = text, rotation = matrix.angle });
			return rect;
		}

		/// <summary>Each script's OnGUI starts with an identity matrix and no group.</summary>
		internal static void BeginScript()
		{
			matrix = Matrix4x4.identity;
			groups.Clear();
			origin = new Vector2();
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix = new Matrix4x4 { angle = GUI.matrix.angle + angle };
		}
	}
}
