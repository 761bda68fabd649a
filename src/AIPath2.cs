using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// Path follower of every walking unit (MyAIPath, SAIPath). It asks AstarPath for a path from its
/// feet to target, or to targetPos when there is no target, and walks the waypoints at speed while
/// canMove. OnMoveCallback runs on every frame it moves. Once the end of the path is within the end
/// distance, measured through ignoreVector, TargetReached is set and OnTargetReached runs once.
/// </summary>
public class AIPath2 : MonoBehaviour {

	public bool canSearch = true;
	public bool canMove = true;
	public float speed = 3f;
	/// <summary>
	/// Arrival distance that each new path starts with.
	/// </summary>
	public float endReachedDistance = 0.2f;
	/// <summary>
	/// Arrival distance in use on the current path. It is taken from endReachedDistance when a path
	/// comes in, and a subclass may widen it for the rest of the path (the wall jump).
	/// </summary>
	public float _endReachedDistance = 0.2f;
	/// <summary>
	/// endReachedDistance as it was at Awake; subclasses restore it after an arrival.
	/// </summary>
	public float cachendReachedDistance;
	/// <summary>
	/// Axis mask for every distance and step: (1,0,1) walks and measures on the ground plane only.
	/// </summary>
	public Vector3 ignoreVector = new Vector3(1, 0, 1);
	/// <summary>
	/// This unit's offset from the shared route. It shifts the inner waypoints so a crowd sent the
	/// same way does not walk in one file; the start and end of the path stay as found.
	/// </summary>
	public Vector3 mOffset = Vector3.zero;
	public AICallback OnMoveCallback;

	protected Path path;
	/// <summary>
	/// Index of the waypoint last passed; the unit heads for the one after it.
	/// </summary>
	protected int currentWaypointIndex;

	// Kept as properties, not public fields, so scene wiring never hangs a blank child on them.
	private Transform _target;
	private Vector3 _targetPos;
	private bool _targetReached;

	public Transform target {
		get { return _target; }
		set { _target = value; }
	}

	public Vector3 targetPos {
		get { return _targetPos; }
		set { _targetPos = value; }
	}

	public bool TargetReached {
		get { return _targetReached; }
		set { _targetReached = value; }
	}

	protected virtual void Awake() {
	}

	/// <summary>
	/// No search starts by itself; the owner starts each one (SearchPath, or a reach test).
	/// </summary>
	protected virtual void Start() {
	}

	protected virtual void OnEnable() {
	}

	public virtual Vector3 GetFeetPosition() {
		return transform.position;
	}

	public virtual void SearchPath() {
		if (!canSearch) {
			return;
		}
		Vector3 to = target != null ? target.position : targetPos;
		AstarPath.StartPath(ABPath.Construct(GetFeetPosition(), to, OnPathComplete));
	}

	/// <summary>
	/// A path that failed is dropped and the current one is kept.
	/// </summary>
	public virtual void OnPathComplete(Path _p) {
		if (_p == null || _p.error || _p.vectorPath == null || _p.vectorPath.Count == 0) {
			return;
		}
		path = _p;
		currentWaypointIndex = 0;
		TargetReached = false;
		_endReachedDistance = endReachedDistance;
	}

	public virtual void OnTargetReached() {
	}

	/// <summary>
	/// Units are flat sprites that show their facing through their animation, so the body is not
	/// turned.
	/// </summary>
	protected virtual void RotateTowards(Vector3 dir) {
	}

	public virtual void Update() {
		if (!canMove || TargetReached || path == null || path.vectorPath == null || path.vectorPath.Count == 0) {
			return;
		}
		List<Vector3> points = path.vectorPath;
		Vector3 from = GetFeetPosition();
		Vector3 pos = from;
		float left = speed * Time.deltaTime;
		bool arrived = false;
		bool moved = false;
		while (true) {
			int next = System.Math.Min(currentWaypointIndex + 1, points.Count - 1);
			bool last = next == points.Count - 1;
			Vector3 d = mask(waypoint(next) - pos);
			float dist = d.magnitude;
			if (last && dist <= _endReachedDistance) {
				arrived = true;
				break;
			}
			if (left <= 0f) {
				break;
			}
			moved = moved || dist > 0f;
			if (dist <= left) {
				pos += d;
				left -= dist;
				if (!last) {
					currentWaypointIndex++;
				}
			} else {
				pos += d * (left / dist);
				left = 0f;
			}
		}
		if (moved) {
			RotateTowards(pos - from);
			transform.position += pos - from;
			if (OnMoveCallback != null) {
				OnMoveCallback(this);
			}
		}
		// The move callback may have stopped the unit already (it arrived some other way).
		if (arrived && canMove) {
			TargetReached = true;
			OnTargetReached();
		}
	}

	private Vector3 waypoint(int i) {
		Vector3 p = path.vectorPath[i];
		if (i > 0 && i < path.vectorPath.Count - 1) {
			p += mOffset;
		}
		return p;
	}

	private Vector3 mask(Vector3 v) {
		return new Vector3(v.x * ignoreVector.x, v.y * ignoreVector.y, v.z * ignoreVector.z);
	}
}
