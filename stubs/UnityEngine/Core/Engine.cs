// Part of the Unity engine stand-in (UnityEngine): the driver that the host and the tests call in place of Unity's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the frames: Start for new scripts, FixedUpdate and physics, Update, coroutines and
	/// delayed calls, LateUpdate, OnFrame, then the end-of-frame destroys and a pending level load.
	/// Scenes are builders registered by name (build index = registration order).
	/// </summary>
	public static class Engine
	{
		public static event Action OnFrame;
		public static event Action OnReset;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static int hold;	// above 0, life-cycle calls wait (scene build, Instantiate)

		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string pendingLoad;
		static bool inFrame, loading;

		#region Driver
		/// <summary>Destroys everything and forgets scenes, time, random seed and the PlayerPrefs cache.</summary>
		public static void Reset(string persistentDataPath = null, string dataPath = null)
		{
			hold = 0;
			inFrame = loading = false;
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.tr.parentT is null) DestroyNow(go);
			// Objects made by OnDestroy handlers meanwhile go too, silently.
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					if (c.live) c.OnEngineDisable();
					c.destroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingStart.Clear();
			pendingDestroys.Clear();
			scenes.Clear();
			QuitRequested = false;
			Time.Reset();
			// Every reset seeds Random with 0, so runs repeat exactly; Unity seeds it differently
			// each session.
			Random.InitState(0);
			Input.mousePosition = default(Vector3);
			Application.Reset(persistentDataPath, dataPath);
			PlayerPrefs.Reset();
			if (OnReset != null) OnReset();
		}

		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Loads at once, or at the end of the frame when called inside one.</summary>
		public static void LoadScene(string name)
		{
			pendingLoad = name;
			// Outside a frame, the scene is built before LoadScene returns. Unity's
			// SceneManager.LoadScene never completes within the call and loads on the next frame.
			if (!inFrame && !loading) RunPendingLoads();
		}

		public static void Step(float dt)
		{
			inFrame = true;
			Time.Advance(dt);
			RunStarts();
			// FixedUpdate and the physics step run once per Step with the frame's own deltaTime,
			// and not at all for a zero step. Unity runs FixedUpdate on a fixed timestep, zero or
			// several times per frame.
			if (Time.deltaTime > 0f)
			{
				Broadcast("FixedUpdate");
				Physics2D.Simulate(Time.deltaTime);
				RunStarts();
			}
			Broadcast("Update");
			RunTimers();
			Broadcast("LateUpdate");
			try { if (OnFrame != null) OnFrame(); }
			catch (Exception e) { Debug.LogException(e); }
			FlushDestroys();
			inFrame = false;
			RunPendingLoads();
		}

		public static void Run(float seconds, int fps = 60)
		{
			int frames = (int)Math.Round(seconds * fps);
			for (int i = 0; i < frames; i++) Step(1f / fps);
		}

		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

		/// <summary>Live objects without a parent, in creation order.</summary>
		public static IEnumerable<GameObject> Roots
		{
			get
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject go in objects)
					if (!go.destroyed && go.tr.parentT is null) roots.Add(go);
				return roots;
			}
		}

		/// <summary>An object by names joined by '/' from a root object; inactive ones too.</summary>
		public static GameObject FindByPath(string path)
		{
			int cut = path.IndexOf('/');
			string first = cut < 0 ? path : path.Substring(0, cut);
			foreach (GameObject root in Roots)
			{
				if (root.name != first) continue;
				if (cut < 0) return root;
				Transform t = root.tr.Find(path.Substring(cut + 1));
				if (t != null) return t.go;
			}
			return null;
		}
		#endregion

		#region Frame parts
		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in pendingStart.ToArray())
				{
					if (mb.destroyed) { pendingStart.Remove(mb); continue; }
					if (!mb.live) continue;
					pendingStart.Remove(mb);
					mb.started = true;
					again = true;
					Send(mb, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && mb.started) Send(mb, message);
		}

		static void RunTimers()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready) c.Advance();
			coroutines.RemoveAll(c => c.finished);
			foreach (var call in invokes.ToArray())
				if (call.at <= Time.now && invokes.Remove(call) && call.target != null) Send(call.target, call.method);
		}

		static void RunPendingLoads()
		{
			while (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				DoLoad(name);
			}
		}

		// Destroys what is not kept, builds the scene with life-cycle calls held, then wakes it.
		static void DoLoad(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			loading = true;
			try
			{
				FlushDestroys();
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.tr.parentT is null && !go.persistent) DestroyNow(go);
				Application.loadedLevelName = name;
				hold++;
				try { scenes[index].build(); }
				finally { hold--; }
				foreach (GameObject go in Roots) Refresh(go);
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.live) Send(mb, "OnLevelWasLoaded", index);
				FlushDestroys();
			}
			finally { loading = false; }
		}
		#endregion

		#region Life cycle
		/// <summary>Brings the object and its children up to date: Awake, OnEnable / OnDisable.</summary>
		internal static void Refresh(GameObject go)
		{
			if (hold > 0) return;
			List<GameObject> all = new List<GameObject>();
			Hierarchy(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray()) Refresh(c);
		}

		internal static void Refresh(Component c)
		{
			if (hold > 0 || c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			bool active = c.go.activeInHierarchy;
			if (active && mb is not null && !mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
				if (c.destroyed) return;
				active = c.go.activeInHierarchy;
			}
			if (!active && mb is not null && mb.coroutines.Count > 0) mb.StopAllCoroutines();
			bool want = active && c.IsEnabled;
			if (want == c.live) return;
			c.live = want;
			if (want)
			{
				c.OnEngineEnable();
				if (mb is null) return;
				if (!mb.started && !mb.startQueued)
				{
					mb.startQueued = true;
					pendingStart.Add(mb);
				}
				Send(mb, "OnEnable");
			}
			else
			{
				c.OnEngineDisable();
				if (mb is not null) Send(mb, "OnDisable");
			}
		}

		static void Hierarchy(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.tr.children) Hierarchy(child.go, into);
		}

		/// <summary>Calls a message by name (private too; the most derived declaration wins).</summary>
		internal static void Send(Component target, string message, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), message, args.Length);
			if (m == null) return;
			try
			{
				object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
				// Any message that returns IEnumerator is run as a coroutine here; Unity does so
				// only for messages such as Start and not for Awake or Update.
				if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			}
			catch (Exception e) { Debug.LogException(e); }
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				MethodInfo fallback = null;
				bool declared = false;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					declared = true;
					int n = m.GetParameters().Length;
					if (n == argCount) found = m;
					else if (n == 0) fallback = m;
				}
				if (found == null) found = fallback;
				if (declared) break;
			}
			methods[key] = found;
			return found;
		}
		#endregion

		#region Destroy
		internal static void ScheduleDestroy(Object obj)
		{
			if (!pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
		}

		static void FlushDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				Object[] list = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		/// <summary>OnDisable then OnDestroy (for awoken scripts), over the object and its children.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go is null && comp is null) { obj.destroyed = true; return; }
			if (comp is Transform) return;
			List<GameObject> all = new List<GameObject>();
			List<Component> parts = new List<Component>();
			if (go is not null)
			{
				Hierarchy(go, all);
				foreach (GameObject g in all) parts.AddRange(g.components);
			}
			else parts.Add(comp);
			foreach (Component c in parts)
				if (c.live && !c.destroyed)
				{
					c.live = false;
					c.OnEngineDisable();
					if (c is MonoBehaviour) Send(c, "OnDisable");
				}
			foreach (Component c in parts)
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Send(c, "OnDestroy");
			foreach (Component c in parts)
			{
				c.destroyed = true;
				if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			}
			foreach (GameObject g in all) g.destroyed = true;
			if (go is not null)
			{
				if (go.tr.parentT is not null) go.tr.parentT.children.Remove(go.tr);
				objects.RemoveAll(g => g.destroyed);
			}
			else comp.go.components.Remove(comp);
			behaviours.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(i => i.target.destroyed);
		}
		#endregion

		/// <summary>Components (or game objects) of the type on objects active in the hierarchy.</summary>
		internal static IEnumerable<Object> FindLive(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				else foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}
	}
}
