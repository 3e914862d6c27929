// Stand-in for the Unity engine's Component (UnityEngine), for running the game's scripts without Unity.

namespace UnityEngine
{
	/// <summary>
	/// A part of a game object. Lookups go to the object it sits on.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;
		internal bool live;	// active in the hierarchy and enabled, OnEnable done

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.tr; } }

		public string tag { get { return go.tag; } }

		public bool CompareTag(string tag) { return go.CompareTag(tag); }

		#region Component lookups
		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		#endregion

		#region Engine hooks
		internal virtual bool IsEnabled { get { return true; } }

		/// <summary>Called when the component becomes active and enabled (engine parts register here).</summary>
		internal virtual void OnEngineEnable() { }

		/// <summary>Called when the component stops being active and enabled, or is destroyed.</summary>
		internal virtual void OnEngineDisable() { }
		#endregion
	}
}
