using UnityEngine;

/// <summary>
/// Shakes the map camera briefly (heavy hits, mortar shells, earthquakes). A new shake while one
/// runs starts the time again. The camera ends where it was, plus any drag made meanwhile; the
/// callback, if any, runs when the shake ends.
/// </summary>
public class SScreenShakes : MonoBehaviour {

	private const float duration = 0.3f;
	private const float amplitude = 6f;

	private float timeLeft;
	private Vector3 lastOffset = Vector3.zero;
	private CallbackNoneParam callback;
	private static System.Random random = new System.Random();

	public static void play(CallbackNoneParam callback) {
		if (SCfg.self == null || SCfg.self.mainCamera == null) {
			if (callback != null) {
				callback();
			}
			return;
		}
		GameObject cam = SCfg.self.mainCamera.gameObject;
		SScreenShakes shake = cam.GetComponent<SScreenShakes>();
		if (shake == null) {
			shake = cam.AddComponent<SScreenShakes>();
		}
		shake.timeLeft = duration;
		shake.callback = callback;
	}

	void Update() {
		if (timeLeft <= 0f) {
			return;
		}
		timeLeft -= Time.deltaTime;
		// Each frame removes the last offset before adding the next, so drags meanwhile are kept.
		Vector3 offset = Vector3.zero;
		if (timeLeft > 0f) {
			float k = amplitude * timeLeft / duration;
			offset = new Vector3((float)(random.NextDouble() * 2 - 1) * k, (float)(random.NextDouble() * 2 - 1) * k, 0);
		}
		transform.localPosition += offset - lastOffset;
		lastOffset = offset;
		if (timeLeft <= 0f && callback != null) {
			CallbackNoneParam cb = callback;
			callback = null;
			cb();
		}
	}
}
