// Stand-in for the Unity engine's Transform (UnityEngine), for running the game's scripts without Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Position, rotation and scale of an object, relative to its parent, and its children.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = new Vector3(1f, 1f, 1f);
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		#region Pose
		public Vector3 localPosition { get { return lp; } set { lp = value; } }

		public Quaternion localRotation { get { return lr; } set { lr = value; } }

		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 position
		{
			get { return parentT is null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT is null ? lr : parentT.rotation * lr; }
			set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return parentT is null ? ls : Mul(parentT.lossyScale, ls); } }

		/// <summary>Setting up turns the object about z (the game is 2D).</summary>
		public Vector3 up
		{
			get { return rotation * new Vector3(0f, 1f, 0f); }
			// The z of the value is ignored here. Unity's setter uses Quaternion.FromToRotation
			// from world up, which can also tilt the object out of the xy plane.
			set { rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg); }
		}

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
		#endregion

		#region Moving
		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = lp + lr * Mul(ls, point);
			return parentT is null ? p : parentT.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentT is null ? point : parentT.InverseTransformPoint(point);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		#endregion

		#region Hierarchy
		public Transform parent { get { return parentT; } set { SetParent(value); } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentT is not null) parentT.children.Remove(this);
			parentT = p;
			if (p is not null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = p is null ? ws : Div(ws, p.lossyScale);
			}
			Engine.Refresh(go);
		}

		/// <summary>A child by name, or a path of names joined by '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.name == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}

		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place here, while in Unity SetSiblingIndex on a root
			// reorders the scene's root objects.
			if (parentT is null) return;
			parentT.children.Remove(this);
			parentT.children.Insert(Mathf.Clamp(index, 0, parentT.children.Count), this);
		}

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		// Puts another transform (a RectTransform) in this one's place.
		internal Transform SwapTo(Transform t)
		{
			t.go = go; t.lp = lp; t.lr = lr; t.ls = ls; t.parentT = parentT;
			t.children.AddRange(children);
			foreach (Transform c in children) c.parentT = t;
			if (parentT is not null) parentT.children[parentT.children.IndexOf(this)] = t;
			go.components[0] = t;
			go.tr = t;
			destroyed = true;
			return t;
		}
		#endregion
	}
}
