// Part of the Unity engine stand-in (UnityEngine): the deep copy behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Copies a hierarchy as Instantiate does: new components (field initializers run), then their
	/// saved fields copied, with references into the original hierarchy pointed at the copy.
	/// Saved fields: public or [SerializeField], not [NonSerialized] (in engine types also the
	/// fields behind auto-properties). Lists, arrays and [Serializable] classes are copied too.
	/// </summary>
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engineAssembly = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent)
		{
			GameObject source = original as GameObject;
			if (source is null && original is Component) source = ((Component)original).go;
			if (source is null) return original.ShallowCopy();

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			Engine.hold++;
			try
			{
				copy = CopyObject(source, map);
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				copy.name = source.name + "(Clone)";
				if (parent != null) copy.tr.SetParent(parent, false);
			}
			finally { Engine.hold--; }
			Engine.Refresh(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyObject(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, source.tr is RectTransform);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.tr.lp = source.tr.lp;
			copy.tr.lr = source.tr.lr;
			copy.tr.ls = source.tr.ls;
			map[source] = copy;
			map[source.tr] = copy.tr;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
				copy.Attach(n);
				map[c] = n;
			}
			if (source.tr is RectTransform) CopyFields(source.tr, copy.tr, map);
			foreach (Transform child in source.tr.children)
			{
				GameObject c = CopyObject(child.go, map);
				c.tr.parentT = copy.tr;
				copy.tr.children.Add(c.tr);
			}
			return copy;
		}

		// Walks the type and its bases down to the engine's core classes (or object).
		static void CopyFields(object source, object copy, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				bool engineType = t.Assembly == engineAssembly;
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !Copyable(f.FieldType)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || (engineType && f.Name.EndsWith("k__BackingField")))
						f.SetValue(copy, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static bool Copyable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		// A listener on an object of the copied hierarchy, or a lambda holding one, is pointed at the copy.
		static Delegate Rebind(Delegate call, Dictionary<object, object> map)
		{
			object target = call.Target, mapped;
			if (target == null) return call;
			if (map.TryGetValue(target, out mapped)) return Delegate.CreateDelegate(call.GetType(), mapped, call.Method);
			if (!target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) return call;
			object closure = RuntimeHelpers.GetUninitializedObject(target.GetType());
			foreach (FieldInfo f in target.GetType().GetFields(Declared))
			{
				object v = f.GetValue(target);
				f.SetValue(closure, v != null && map.TryGetValue(v, out mapped) ? mapped : v);
			}
			return Delegate.CreateDelegate(call.GetType(), closure, call.Method);
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			// A [Serializable] class field that is null in the original stays null in the copy
			// here, whereas Unity's serializer gives the clone a new default instance.
			if (value == null || value is string || value.GetType().IsValueType) return value;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (value is UnityEventBase)
			{
				UnityEventBase e = (UnityEventBase)Activator.CreateInstance(t, true);
				// Every delegate in listeners is copied here, with targets and closures pointed
				// into the copy. Unity's Instantiate keeps only the persistent listeners saved
				// with the event, not those added with AddListener at run time.
				foreach (Delegate call in ((UnityEventBase)value).listeners) e.listeners.Add(Rebind(call, map));
				return e;
			}
			if (value is Array)
			{
				Array a = (Array)value, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (value is IList)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)value) n.Add(CopyValue(e, map));
				return n;
			}
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
