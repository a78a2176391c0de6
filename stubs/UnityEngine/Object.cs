// Stand-in for Unity's object model (UnityEngine.Object, Component, MonoBehaviour, GameObject,
// Transform): live objects are kept in Engine.Live, so the scripts find, copy and destroy them as in
// Unity. Only the members that the game's scripts and the example host use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			foreach (var component in source.components.Where(c => !(c is Transform)))
				copy.Attach(component.Copy());
			Engine.Wake();
			return copy;
		}

		/// <summary>Destroys a GameObject with its children at the end of this frame, or t seconds of
		/// game time later.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.destroys.Add(((GameObject)obj, Time.time + t));
		}

		public override string ToString() => name + " (" + GetType().FullName + ")";
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Debug.Log(message);

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		public Transform root => parent == null ? this : parent.root;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(transform);
			Engine.Live.Add(this);
		}

		public IEnumerable<Component> Components => components;

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Adds a component, giving each public GUIStyle field a new GUIStyle as Unity's
		/// serializer does.</summary>
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			foreach (var field in type.GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
				field.SetValue(component, new GUIStyle());
			return Attach(component);
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live.Where(g => g.activeSelf && g.tag == tag).ToArray();
	}
}
