// Stand-in for the Unity player's side that the scripts never call (host side): the level list and
// loading, the messages (Awake, Start, Update, FixedUpdate, OnGUI, OnTriggerEnter) sent to every
// component that has them, and the frame step with its invokes and delayed destroys. The example
// host builds the levels and drives the frames through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public class Invoke
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float rate;
		}

		/// <summary>Where Debug.Log, print, ad calls, loads, URLs and quit are written.</summary>
		public static Action<string> Out = Console.WriteLine;
		/// <summary>The host's level list; index 0 is what LoadLevel(0) opens.</summary>
		public static IList<string> Levels = new List<string>();
		/// <summary>Builds a level's objects; called after the scene is cleared.</summary>
		public static Action<string> BuildLevel = name => { };
		public static readonly List<GameObject> Live = new List<GameObject>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
		internal static string pending;
		static readonly HashSet<Component> awake = new HashSet<Component>(), started = new HashSet<Component>();

		/// <summary>Calls the message on every component of the object that has it, private ones
		/// too.</summary>
		public static void Send(GameObject target, string message, params object[] args)
		{
			foreach (var component in target.components.ToArray())
				Call(component, message, args);
		}

		static void Call(Component component, string message, params object[] args)
		{
			for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				var method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null)
				{
					method.Invoke(component, args);
					return;
				}
			}
		}

		static Component[] Active() => Live.Where(g => g.activeSelf).SelectMany(g => g.components).ToArray();

		/// <summary>Awake on every component not yet awake, as when its object is made.</summary>
		public static void Wake()
		{
			foreach (var component in Active().Where(awake.Add))
				Call(component, "Awake");
		}

		static void Clear()
		{
			Live.Clear();
			invokes.Clear();
			destroys.Clear();
			pending = null;
			awake.Clear();
			started.Clear();
		}

		public static void Load(string level)
		{
			Clear();
			Application.loadedLevel = Levels.IndexOf(level);
			Application.loadedLevelName = level;
			Out("load " + level);
			BuildLevel(level);
			Wake();
		}

		/// <summary>One frame: Start before the first Update, Update, FixedUpdate (not while
		/// timeScale is 0), one OnGUI pass, then game time advances 1/60 s times timeScale, due
		/// invokes and delayed destroys run and a pending level load takes effect.</summary>
		public static void Frame()
		{
			Wake();
			foreach (var component in Active().Where(started.Add))
				Call(component, "Start");
			foreach (var component in Active())
				Call(component, "Update");
			if (Time.timeScale != 0)
				foreach (var component in Active())
					Call(component, "FixedUpdate");
			GUI.Calls.Clear();
			foreach (var component in Active())
			{
				GUI.BeginScript();
				Call(component, "OnGUI");
			}
			GUI.click = null;
			Input.EndFrame();
			Time.time += Time.timeScale / 60f;
			foreach (var invoke in invokes.ToArray().Where(i => i.due <= Time.time))
			{
				invoke.due += invoke.rate;
				if (Live.Contains(invoke.target.gameObject))
					Call(invoke.target, invoke.method);
			}
			foreach (var destroy in destroys.ToArray().Where(d => d.due <= Time.time))
			{
				destroys.Remove(destroy);
				Live.RemoveAll(g => IsWithin(g.transform, destroy.obj.transform));
			}
			if (pending != null)
				Load(pending);
		}

		static bool IsWithin(Transform transform, Transform ancestor) =>
			transform != null && (transform == ancestor || IsWithin(transform.parent, ancestor));

		/// <summary>Back to a fresh start: no objects, PlayerPrefs, input, pause or quit.</summary>
		public static void Reset()
		{
			Clear();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			GUI.Calls.Clear();
			GUI.click = null;
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.platform = RuntimePlatform.Android;
			Application.quit = false;
		}
	}
}
