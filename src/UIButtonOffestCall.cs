/*
 * Tweens the target's local position to an offset on press or hover. The rest position is taken
 * once, on the first press or hover, and OnPress and OnHover add the pressed or hover offset to
 * it. OnDisable snaps a running tween back to rest. OnEnable reapplies hover state if the button
 * was highlighted before.
 */
using UnityEngine;

/// <summary>
/// 复制自UIButtonOffset，用于控制按钮偏移组件的显示与是否可用的
/// </summary>
public class UIButtonOffestCall : UIButtonOffset {
	Vector3 mCallPos;
	bool mCallStarted = false;
	bool mCallHighlighted = false;
	
	/// <summary>
	/// Left empty, so nothing is captured at startup; initStart captures the rest position on the
	/// first press or hover instead.
	/// </summary>
	void Start () { }
	
	void initStart()
	{
		if (!mCallStarted)
		{
			mCallStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			// Captured once, so later moves of the target are not picked up as the new rest
			// position.
			mCallPos = tweenTarget.localPosition;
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
			TweenPosition tc = tweenTarget.GetComponent<TweenPosition>();

			if (tc != null)
			{
				tc.position = mCallPos;
				tc.enabled = false;
			}
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (!mCallStarted)
				initStart();
			
			// Example: with rest (10,5,0) and pressed (0,-2,0), the target becomes (10,3,0); on
			// release it tweens to rest plus hover if still highlighted, else to rest.
			TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ?
			                    mCallPos + pressed : (UICamera.IsHighlighted(gameObject) ? mCallPos + hover : mCallPos)).method = UITweener.Method.EaseInOut;
		}
	}
	
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (!mCallStarted)
				initStart();
			
			TweenPosition.Begin(tweenTarget.gameObject, duration, isOver ? mCallPos + hover : mCallPos)
				.method = UITweener.Method.EaseInOut;
			// Remembered so that OnEnable only re-checks hover for a button that was highlighted.
			mCallHighlighted = isOver;
		}
	}	
}
