// Stands in for NGUI 2.x (Tasharen Entertainment): the controls and camera pieces the code uses
// (UIEventListener, UIInput, UICheckbox, UISlider, UISliderColors, UIPopupList, UIButtonScale,
// UIButtonOffset, UIButtonSound, UICamera, UIAnchor, UIViewport, UIDraggableCamera, UIDragCamera).
// Headless there is no touch: the host sends OnClick/OnPress/... by message, as UICamera would.
// Optional references (null: none) are properties, so the engine's scene-data wiring leaves them null.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Only a base class here: the code's subclasses declare their own OnClick/OnPress.</summary>
public class UIEventListener : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public UILabel label;

	string mText = "";

	/// <summary>The typed text; it shows in the label and is announced by OnInputChanged.</summary>
	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value;
			if (label != null) label.text = value;
			gameObject.SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public Transform radioButtonRoot { get; set; }
	public OnStateChange onStateChange;
	/// <summary>Scene data: the object told of each change, by functionName(bool).</summary>
	public GameObject eventReceiver { get; set; }
	public string functionName = "OnActivate";

	bool mChecked;

	/// <summary>Checking one box of a radio group (same radioButtonRoot) unchecks the others.</summary>
	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			if (value && radioButtonRoot != null)
			{
				List<UICheckbox> group = new List<UICheckbox>();
				Collect(radioButtonRoot, group);
				foreach (UICheckbox cb in group)
					if (cb != this && cb.radioButtonRoot == radioButtonRoot && cb.mChecked) cb.Set(false);
			}
			Set(value);
		}
	}

	void Set(bool state)
	{
		mChecked = state;
		if (onStateChange != null) onStateChange(state);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}

	static void Collect(Transform t, List<UICheckbox> list)
	{
		UICheckbox cb = t.GetComponent<UICheckbox>();
		if (cb != null) list.Add(cb);
		for (int i = 0; i < t.childCount; ++i) Collect(t.GetChild(i), list);
	}
}

public class UISlider : IgnoreTimeScale
{
	public Transform foreground;
	/// <summary>The foreground's scale at value 1 (taken from the foreground when left zero).</summary>
	public Vector2 fullSize = Vector2.zero;

	float mValue = 1f;

	/// <summary>0..1; the foreground is stretched to that part of fullSize, left to right.</summary>
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			mValue = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (foreground == null) return;
			Vector3 s = foreground.localScale;
			if (fullSize.x == 0f && fullSize.y == 0f) fullSize = new Vector2(s.x, s.y);
			foreground.localScale = new Vector3(fullSize.x * mValue, fullSize.y, s.z);
		}
	}
}

/// <summary>Colours the sprite by the slider's value, from red through yellow to green.</summary>
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite { get; set; }

	protected void Update()
	{
		UISlider slider = GetComponent<UISlider>();
		if (sprite == null || slider == null) return;
		float v = slider.sliderValue * 2f;
		Color a = v < 1f ? Color.red : Color.yellow, b = v < 1f ? Color.yellow : Color.green;
		float f = v < 1f ? v : v - 1f;
		sprite.color = new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	string mSelection;

	/// <summary>The chosen item; the first item until one is chosen.</summary>
	public string selection
	{
		get { return mSelection ?? (items != null && items.Count > 0 ? items[0] : null); }
		set { mSelection = value; }
	}
}

// The button pieces hold their settings; the code's subclasses (UIButtonScaleCall,
// UIButtonOffestCall) do the work.
public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget { get; set; }
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
}

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget { get; set; }
	public Vector3 hover = Vector3.zero;
	public Vector3 pressed = new Vector3(2f, -2f, 0f);
	public float duration = 0.2f;
}

public class UIButtonSound : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	/// <summary>No pointer hovers anything headless.</summary>
	public static bool IsHighlighted(GameObject go) { return false; }
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera { get; set; }
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera { get; set; }
	public Transform topLeft { get; set; }
	public Transform bottomRight { get; set; }
	public float fullSize = 1f;
}

public class UIDraggableCamera : IgnoreTimeScale
{
	public Vector2 scale = Vector2.one;
}

public class UIDragCamera : IgnoreTimeScale
{
	public UIDraggableCamera draggableCamera { get; set; }
}
