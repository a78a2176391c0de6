// Stand-in for Unity's Input, Screen and Time. The host feeds the input: a key pressed goes down
// and is held for the next frame and is up the frame after; a finger stays down, Stationary, until
// it ends.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Space, Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 acceleration;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch? finger;

		public static Touch[] touches => finger == null ? new Touch[0] : new[] { finger.Value };

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;

		public static bool GetKey(KeyCode key) => held.Contains(key);

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		// Host side
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		public static void Press(KeyCode key)
		{
			down.Add(key);
			held.Add(key);
		}

		public static void Finger(TouchPhase phase, float x, float y) => finger = new Touch { phase = phase, position = new Vector2(x, y) };

		internal static void EndFrame()
		{
			up.Clear();
			up.UnionWith(held);
			held.Clear();
			down.Clear();
			if (finger?.phase == TouchPhase.Ended || finger?.phase == TouchPhase.Canceled)
				finger = null;
			else if (finger != null)
				finger = new Touch { phase = TouchPhase.Stationary, position = finger.Value.position };
		}

		internal static void Reset()
		{
			acceleration = Vector3.zero;
			axes.Clear();
			down.Clear();
			held.Clear();
			up.Clear();
			finger = null;
		}
	}

	public static class Screen
	{
		public static int width = 1000;
		public static int height = 600;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Game time in seconds, scaled by timeScale.</summary>
		public static float time;
	}
}
