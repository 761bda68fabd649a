// Stands in for NGUI 2.x (Tasharen Entertainment): IgnoreTimeScale, the tweens (UITweener,
// TweenPosition, TweenScale, TweenAlpha) and SpringPosition. A tween moves its value from `from` to
// `to` over `duration` in Update, then calls onFinished and sends callWhenFinished to eventReceiver.
// Optional references (null: none) are properties, so the engine's scene-data wiring leaves them null.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour { }

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver { get; set; }
	public string callWhenFinished;
	public OnFinished onFinished;

	float mFactor;
	bool mForward = true;
	bool mStarted;
	float mWaited;

	/// <summary>Runs the tween towards `to` (forward) or back towards `from`; a disabled tween is stopped.</summary>
	public void Play(bool forward = true)
	{
		mForward = forward;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, the value applied at once.</summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor);
	}

	protected void Update()
	{
		float dt = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mWaited = 0f;
		}
		if (mWaited < delay)
		{
			mWaited += dt;
			return;
		}
		float step = duration > 0f ? dt / duration : 1000f;
		mFactor += mForward ? step : -step;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
			else if (mFactor < 0f) mFactor += 1f - (float)System.Math.Floor(mFactor + 1f);
		}
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mForward = !mForward;
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 1f : 0f;
			Sample(mFactor);
			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			// A callback that replayed the tween keeps it running.
			if ((mForward && mFactor == 1f) || (!mForward && mFactor == 0f)) enabled = false;
		}
		else Sample(mFactor);
	}

	void Sample(float factor)
	{
		OnUpdate(Ease(factor < 0f ? 0f : (factor > 1f ? 1f : factor)));
	}

	float Ease(float v)
	{
		const float pi = (float)System.Math.PI;
		switch (method)
		{
			case Method.EaseIn: return 1f - (float)System.Math.Sin(0.5f * pi * (1f - v));
			case Method.EaseOut: return (float)System.Math.Sin(0.5f * pi * v);
			case Method.EaseInOut: return v - (float)System.Math.Sin(2f * pi * v) / (2f * pi);
			case Method.BounceIn: return 1f - Bounce(1f - v);
			case Method.BounceOut: return Bounce(v);
			default: return v;
		}
	}

	/// <summary>A ball dropped on the end value: three bounces of falling height.</summary>
	static float Bounce(float v)
	{
		const float k = 7.5625f, d = 2.75f;
		if (v < 1f / d) return k * v * v;
		if (v < 2f / d) { v -= 1.5f / d; return k * v * v + 0.75f; }
		if (v < 2.5f / d) { v -= 2.25f / d; return k * v * v + 0.9375f; }
		v -= 2.625f / d;
		return k * v * v + 0.984375f;
	}

	/// <summary>Applies the value at eased position f (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float f);

	/// <summary>The tween of type T on the object (added if missing), set to run from its current value.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mForward = true;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float f)
	{
		return a + (b - a) * f;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float f) { position = Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		if (duration <= 0f) { comp.position = pos; comp.enabled = false; }
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float f) { scale = Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		if (duration <= 0f) { comp.scale = scale; comp.enabled = false; }
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	/// <summary>The alpha of the widget on the object or under it (kept here when there is none).</summary>
	public float alpha
	{
		get { UIWidget w = Widget(); return w != null ? w.alpha : mAlpha; }
		set { mAlpha = value; UIWidget w = Widget(); if (w != null) w.alpha = value; }
	}

	float mAlpha = 1f;

	UIWidget Widget()
	{
		UIWidget w = GetComponent<UIWidget>();
		return w != null ? w : GetComponentInChildren<UIWidget>();
	}

	protected override void OnUpdate(float f) { alpha = from + (to - from) * f; }
}

/// <summary>The code only stops it (enabled = false); the camera stays where the code puts it.</summary>
public class SpringPosition : IgnoreTimeScale { }
