// Stand-in for LeanTween's LTDescr (one running tween), for running the game's scripts without Unity.
using System;
using UnityEngine;

public class LTDescr
{
	public int id;

	#region Tween state (read by LeanTween's frame update)
	internal enum Kind { Value, Move, MoveLocal, Scale, Rotate }
	internal Kind kind;
	internal GameObject go;
	internal Vector3 from, to;
	internal float time, passed, delay;
	internal bool started, done;
	internal Action<float> onUpdate;
	internal Action<float, object> onUpdateObject;
	internal object onUpdateParam;
	internal Action onComplete;
	internal Action<object> onCompleteObject;
	internal object onCompleteParam;
	#endregion

	#region Setters (each returns the descriptor so calls chain)
	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	// Every ease runs linearly here.
	public LTDescr setEase(LeanTweenType ease)
	{
		return this;
	}

	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		this.onUpdate = onUpdate;
		return this;
	}

	public LTDescr setOnUpdate(Action<float, object> onUpdate, object onUpdateParam)
	{
		onUpdateObject = onUpdate;
		this.onUpdateParam = onUpdateParam;
		return this;
	}

	public LTDescr setOnUpdateParam(object onUpdateParam)
	{
		this.onUpdateParam = onUpdateParam;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnComplete(Action<object> onComplete)
	{
		onCompleteObject = onComplete;
		return this;
	}

	public LTDescr setOnCompleteParam(object onCompleteParam)
	{
		this.onCompleteParam = onCompleteParam;
		return this;
	}
	#endregion
}
