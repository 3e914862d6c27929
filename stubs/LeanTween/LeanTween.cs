// Stand-in for the LeanTween tweening library (LeanTween), for running the game's scripts without Unity.
// Tweens run on the engine clock: each frame (Engine.OnFrame) they advance by the scaled Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();
	static int nextId = 1;

	static LeanTween()
	{
		Engine.OnFrame += Update;
		Engine.OnReset += () => tweens.Clear();
	}

	// The first use hooks the tweens to the engine clock.
	public static void init()
	{
	}

	#region Starting tweens
	public static LTDescr value(GameObject go, Action<float> onUpdate, float from, float to, float time)
	{
		return Add(go, LTDescr.Kind.Value, time, new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f)).setOnUpdate(onUpdate);
	}

	public static LTDescr value(GameObject go, float from, float to, float time)
	{
		return Add(go, LTDescr.Kind.Value, time, new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f));
	}

	// Transform tweens start from where the object is once any delay is over.
	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		return Add(go, LTDescr.Kind.Move, time, Vector3.zero, to);
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
	{
		return Add(go, LTDescr.Kind.MoveLocal, time, Vector3.zero, to);
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		return Add(go, LTDescr.Kind.Scale, time, Vector3.zero, to);
	}

	// Euler angles, each turning the short way round.
	public static LTDescr rotate(GameObject go, Vector3 to, float time)
	{
		return Add(go, LTDescr.Kind.Rotate, time, Vector3.zero, to);
	}

	static LTDescr Add(GameObject go, LTDescr.Kind kind, float time, Vector3 from, Vector3 to)
	{
		LTDescr d = new LTDescr();
		d.id = nextId++;
		d.go = go;
		d.kind = kind;
		d.time = time;
		d.from = from;
		d.to = to;
		tweens.Add(d);
		return d;
	}
	#endregion

	#region Cancelling (no callbacks are called)
	public static void cancel(GameObject go)
	{
		foreach (LTDescr d in tweens.FindAll(t => t.go == go))
			Remove(d);
	}

	public static void cancel(GameObject go, int id)
	{
		LTDescr d = tweens.Find(t => t.id == id && t.go == go);
		if (d != null)
			Remove(d);
	}

	static void Remove(LTDescr d)
	{
		d.done = true;
		tweens.Remove(d);
	}
	#endregion

	#region Frame update
	static void Update()
	{
		// Callbacks may start or cancel tweens, so the frame runs over a copy.
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.done)
				continue;
			// Tweens of destroyed objects are dropped.
			if (d.go == null)
			{
				Remove(d);
				continue;
			}
			float dt = Time.deltaTime;
			if (d.delay > 0f)
			{
				d.delay -= dt;
				if (d.delay > 0f)
					continue;
				dt = -d.delay;
			}
			if (!d.started)
				Begin(d);
			d.passed += dt;
			float ratio = d.time > 0f ? Mathf.Min(d.passed / d.time, 1f) : 1f;
			Apply(d, ratio);
			if (ratio >= 1f && !d.done)
			{
				Remove(d);
				if (d.onComplete != null)
					d.onComplete();
				if (d.onCompleteObject != null)
					d.onCompleteObject(d.onCompleteParam);
			}
		}
	}

	static void Begin(LTDescr d)
	{
		d.started = true;
		Transform t = d.go.transform;
		switch (d.kind)
		{
		case LTDescr.Kind.Move: d.from = t.position; break;
		case LTDescr.Kind.MoveLocal: d.from = t.localPosition; break;
		case LTDescr.Kind.Scale: d.from = t.localScale; break;
		case LTDescr.Kind.Rotate:
			d.from = t.eulerAngles;
			d.to = new Vector3(Closest(d.from.x, d.to.x), Closest(d.from.y, d.to.y), Closest(d.from.z, d.to.z));
			break;
		}
	}

	static float Closest(float from, float to)
	{
		float delta = (to - from) % 360f;
		if (delta > 180f) delta -= 360f;
		else if (delta < -180f) delta += 360f;
		return from + delta;
	}

	static void Apply(LTDescr d, float ratio)
	{
		Vector3 v = d.from + (d.to - d.from) * ratio;
		Transform t = d.go.transform;
		switch (d.kind)
		{
		case LTDescr.Kind.Move: t.position = v; break;
		case LTDescr.Kind.MoveLocal: t.localPosition = v; break;
		case LTDescr.Kind.Scale: t.localScale = v; break;
		case LTDescr.Kind.Rotate: t.eulerAngles = v; break;
		}
		if (d.onUpdate != null)
			d.onUpdate(v.x);
		if (d.onUpdateObject != null)
			d.onUpdateObject(v.x, d.onUpdateParam);
	}
	#endregion
}
