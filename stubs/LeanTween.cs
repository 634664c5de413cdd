// Stand-in for the LeanTween library: value, move and rotate tweens that really run over the
// engine stand-in's frames, linearly, with setDelay, setOnStart, setOnUpdate and setOnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal GameObject target;
	internal Func<float> current;
	internal Action<float> apply;
	internal float to;
	internal float time;
	internal float delay;
	internal long startFrame;
	internal bool started;
	float from;
	Action<float> onUpdate;
	Action onComplete;
	Action onStart;

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setOnStart(Action onStart)
	{
		this.onStart = onStart;
		return this;
	}

	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		this.onUpdate = onUpdate;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>One frame of the tween; false once it is over.</summary>
	internal bool Tick()
	{
		if ((object)target != null && target == null)
		{
			return false;
		}
		// Elapsed time is the frames since the tween was made times the fixed FrameTime, minus the
		// delay, whereas LeanTween adds up each frame's Time.deltaTime.
		float elapsed = (Engine.FrameCount - startFrame) * Engine.FrameTime - delay;
		if (elapsed < -1e-6f)
		{
			return true;
		}
		if (!started)
		{
			started = true;
			from = current();
			onStart?.Invoke();
		}
		float t = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
		float value = from + (to - from) * t;
		apply?.Invoke(value);
		onUpdate?.Invoke(value);
		if (t < 1f - 1e-6f)
		{
			return true;
		}
		onComplete?.Invoke();
		return false;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, float from, float to, float time, Func<float> current = null, Action<float> apply = null)
	{
		LTDescr tween = new LTDescr { target = target, to = to, time = time, startFrame = Engine.FrameCount, current = current ?? (() => from), apply = apply };
		tweens.Add(tween);
		return tween;
	}

	public static LTDescr value(float from, float to, float time)
	{
		return Add(null, from, to, time);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, 0f, to, time, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, 0f, to, time, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z));
	}

	/// <summary>Both axes move together, as one tween.</summary>
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 start = default(Vector3);
		return Add(gameObject, 0f, 1f, time, () => { start = t.localPosition; return 0f; }, k => t.localPosition = Lerp(start, to, k));
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, 0f, to, time, () => t.localEulerAngles.z, z => t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, z));
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 start = default(Vector3);
		return Add(gameObject, 0f, 1f, time, () => { start = t.localEulerAngles; return 0f; }, k => t.localEulerAngles = Lerp(start, to, k));
	}

	static Vector3 Lerp(Vector3 from, Vector3 to, float k)
	{
		return new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
	}

	/// <summary>Called by the engine stand-in once a frame.</summary>
	internal static void Tick()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			// As in a coroutine, an exception is reported and ends only its own tween.
			if (tween.startFrame < Engine.FrameCount && Engine.Guard(() => tween.Tick()) is not true)
			{
				tweens.Remove(tween);
			}
		}
	}

	/// <summary>A scene load ends the tweens of the scene that goes.</summary>
	internal static void Clear()
	{
		tweens.Clear();
	}
}
