// Stand-in for the Unity engine's GameObject (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An object in the scene: a name, a tag, a layer, an active flag and its components
	/// (the first one is always its Transform).
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool active = true;
		internal bool persistent;

		/// <summary>
		/// Any string can be set as the tag in this stub, unlike Unity, which throws when the tag
		/// is not defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		#region Creation
		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			tr = rect ? new RectTransform() : new Transform();
			tr.go = this;
			components.Add(tr);
			Engine.objects.Add(this);
		}
		#endregion

		#region Activation
		public Transform transform { get { return tr; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (tr.parentT is null || tr.parentT.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }
		#endregion

		#region Components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adding a RectTransform replaces the Transform, keeping parent, children and pose.</summary>
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return type == typeof(RectTransform) && !(tr is RectTransform) ? tr.SwapTo(new RectTransform()) : tr;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
			Engine.Refresh(c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive, false);
			return found.ToArray();
		}

		// Depth first, this object first; inactive objects only when asked for.
		void Collect<T>(List<T> found, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
			{
				if (!(c is T)) continue;
				found.Add((T)(object)c);
				if (firstOnly) return;
			}
			foreach (Transform child in tr.children)
			{
				child.go.Collect(found, includeInactive, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		/// <summary>This object or the nearest parent with the component, among active objects.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t is not null; t = t.parentT)
			{
				if (!t.go.activeInHierarchy) continue;
				Component c = t.go.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object (physics messages).</summary>
		internal void SendMessageInternal(string methodName, object arg)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, methodName, arg);
		}
		#endregion

		#region Static finds
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
		#endregion
	}
}
