using UnityEngine;

/// <summary>
/// Screen-wide drag catcher (SCfg.panelScreemProc). Drags pan the map camera and scrolls zoom it;
/// a drag covers the same map distance at any zoom. midleScreem and fullScreem recentre the camera
/// at the normal zoom or zoomed out to the whole map.
/// </summary>
public class MyUIDragObject : MonoBehaviour {

	public static MyUIDragObject self;

	// Camera sizes: at 333 one screen pixel is one map unit.
	private const float minSize = 222f;
	private const float midSize = 333f;
	private const float maxSize = 555f;
	private const float scrollSpeed = 100f;

	private bool hasHome;
	private Vector3 homePos;

	public MyUIDragObject() {
		self = this;
	}

	private Camera mapCamera {
		get {
			if (SCfg.self == null || SCfg.self.mainCamera == null) {
				return null;
			}
			return SCfg.self.mainCamera.camera;
		}
	}

	/// <summary>
	/// The camera's first place is taken as the map centre.
	/// </summary>
	private void keepHome(Camera cam) {
		if (!hasHome) {
			homePos = cam.transform.localPosition;
			hasHome = true;
		}
	}

	public void OnPress(bool isPressed) {
		Camera cam = mapCamera;
		if (isPressed && cam != null) {
			keepHome(cam);
		}
	}

	public void OnDrag(Vector2 delta) {
		Camera cam = mapCamera;
		if (cam == null) {
			return;
		}
		keepHome(cam);
		float k = cam.orthographicSize / midSize;
		cam.transform.localPosition = cam.transform.localPosition - new Vector3(delta.x * k, delta.y * k, 0);
	}

	public void OnScroll(float delta) {
		Camera cam = mapCamera;
		if (cam == null) {
			return;
		}
		setSize(cam, cam.orthographicSize - delta * scrollSpeed);
	}

	public void midleScreem() {
		recentre(midSize);
	}

	public void fullScreem() {
		recentre(maxSize);
	}

	private void recentre(float size) {
		Camera cam = mapCamera;
		if (cam == null) {
			return;
		}
		keepHome(cam);
		cam.transform.localPosition = homePos;
		setSize(cam, size);
	}

	private void setSize(Camera cam, float size) {
		if (size < minSize) {
			size = minSize;
		} else if (size > maxSize) {
			size = maxSize;
		}
		cam.orthographicSize = size;
	}
}
