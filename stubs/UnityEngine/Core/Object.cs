// Stand-in for the Unity engine's Object (UnityEngine), for running the game's scripts without Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine keeps. A destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		string objName;
		internal bool destroyed;

		#region Name and null comparison
		public string name
		{
			get { Component c = this as Component; return c is not null && c.go is not null ? c.go.name : objName; }
			set { Component c = this as Component; if (c is not null && c.go is not null) c.go.name = value; else objName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Lists keep working by reference; only a destroyed object also equals null.
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		#endregion

		#region Destroy
		/// <summary>Destroys at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.ScheduleDestroy(obj);
		}

		/// <summary>The object's game object (and its children) survive scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go is null && target is Component) go = ((Component)target).go;
			if (go is not null) go.persistent = true;
		}
		#endregion

		#region Instantiate
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }

		/// <summary>The copy keeps its local pose under the new parent.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
		#endregion

		#region Find
		/// <summary>The first component (or game object) of the type on an object active in the hierarchy.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in Engine.FindLive(typeof(T))) return (T)o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Engine.FindLive(typeof(T))) found.Add((T)o);
			return found.ToArray();
		}
		#endregion
	}
}
