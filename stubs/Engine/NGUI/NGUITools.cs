// Stands in for NGUI 2.x (Tasharen Entertainment): NGUITools, the helper functions the code calls.
using UnityEngine;

public static class NGUITools
{
	static AudioSource mSound;

	/// <summary>Activates the object; when none of its children is active, activates them too (down the tree).
	/// Deactivating switches the object alone off, which hides everything under it.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		int count = t.childCount;
		for (int i = 0; i < count; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < count; ++i) Activate(t.GetChild(i));
	}

	/// <summary>A copy of the prefab under the parent, on the parent's layer, at the parent's origin with unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Detaches a game object from its parent at once, then destroys it at the end of the frame.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>A box collider that covers the widget on the object.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UIWidget w = go.GetComponent<UIWidget>();
		Vector2 size = w != null ? w.relativeSize : new Vector2(1f, 1f);
		box.center = Vector3.zero;
		box.size = new Vector3(size.x, size.y, 0f);
		return box;
	}

	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f); }

	/// <summary>Plays the clip once on a shared audio source (the volume is not modelled).</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		if (clip == null || volume < 0.01f) return null;
		if (mSound == null) mSound = new GameObject("NGUI Sound").AddComponent<AudioSource>();
		mSound.PlayOneShot(clip);
		return mSound;
	}
}
