using UnityEngine;

/// <summary>
/// 复制自UIButtonScale,用于控制按钮缩放组件的显示与是否可用的
/// </summary>
public class UIButtonScaleCall : UIButtonScale {

	/// <summary>
	/// Receiver object that will be sent the notification when the tween finishes.
	/// </summary>
	public GameObject eventReceiver;
	/// <summary>
	/// Function to send the notification to when the tween finishes.
	/// </summary>
	public string callWhenFinished = string.Empty;

	
	Vector3 mCallScale;
	bool mCallStarted = false;
	bool mCallHighlighted = false;
	
	/// <summary>
	/// The empty Start replaces the base one; the rest scale is captured on the first press
	/// instead.
	/// </summary>
	void Start () { }
	
	void initStart()
	{
		if (!mCallStarted)
		{
			mCallStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mCallScale = tweenTarget.localScale;
		}
	}
	
	void OnEnable ()
	{
		if (mCallStarted && mCallHighlighted)
			OnHover(UICamera.IsHighlighted(gameObject));
	}
	
	void OnDisable ()
	{
		if (mCallStarted && tweenTarget != null)
		{
			TweenScale tc = tweenTarget.GetComponent<TweenScale>();

			if (tc != null)
			{
				// Resets the scale tween to the rest scale so a disabled button does not remain
				// shrunk.
				tc.scale = mCallScale;
				tc.enabled = false;
			}
		}
	}
	
	void OnPress (bool isPressed) {
		if (enabled) {
			if (!mCallStarted) initStart();
		// Scales are multiplied per axis; a rest scale of (2,2,1) with pressed (0.9,0.9,0.9) gives
		// (1.8,1.8,0.9).
		TweenScale ts = TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mCallScale, pressed) :
				(UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mCallScale, hover) : mCallScale));
			ts.method = UITweener.Method.EaseInOut;
			ts.eventReceiver = eventReceiver;
			// The press tween sends no finish message; only the tween started after a click
			// carries callWhenFinished.
			ts.callWhenFinished = string.Empty;
		}
	}
	
	void OnHover (bool isOver)
	{
		// Hover does nothing, so hovering never changes the scale.
		if (enabled)
		{
		}

	}
	
	/// <summary>
	/// Hands the finish notification to the scale tween on click.
	/// </summary>

	void OnClick()
	{
		// Press runs before click, so its tween exists and this sets the finish callback on it;
		// with no TweenScale present, nothing is set.
		if (tweenTarget == null) return;
		TweenScale tc = tweenTarget.GetComponent<TweenScale>();
		if (tc == null) return;
		tc.eventReceiver = eventReceiver;
		tc.callWhenFinished = callWhenFinished;
	}	
}
