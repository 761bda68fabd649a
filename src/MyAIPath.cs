/*
 * Moves an agent along A* paths and can finish with a straight "jump" when a path stops short of
 * its goal. SearchPathWithJump sets canJump and calls canReach, which requests a path from the
 * feet to the goal. OnPathCompleteForReach then checks whether the path's last point lies within
 * reach of the goal. On arrival, OnTargetReached looks at the gap that is left. The first time,
 * doJump appends the goal to the path. The second time, it searches again, and OnArrive fires once
 * no jump is pending.
 */
using System;
using Pathfinding;
using UnityEngine;

public class MyAIPath : AIPath2
{
	public bool canJump;
	public Transform midTarget;
	public AICallback OnCompletePath;
	public AICallback OnArrive;
	
	
	bool isDoneJump = false;
	Vector3 endPos = Vector3.zero;
	float reachDistance = 0.3f;
	OnPathDelegate canReachCallback;
	OnPathDelegate cannotReachCallback;

	public void init( AICallback onCompletePath, AICallback onMove, AICallback onArrive )
	{
		OnCompletePath = onCompletePath;
		OnArrive = onArrive;
		OnMoveCallback = onMove;
	}
	
	protected override void Awake ()
	{
		// Keeps the configured reach distance so OnTargetReached can restore it after doJump has
		// widened it.
		cachendReachedDistance = endReachedDistance;
		base.Awake ();
	}
	
	public override Vector3 GetFeetPosition ()
	{
		return base.GetFeetPosition ();
	}
	
	public Vector3 GetSeekPosition()
	{
		// Returns the waypoint after the current one, and falls back to targetPos when the path
		// has no such point.
		if( path != null && path.vectorPath != null && path.vectorPath.Count > currentWaypointIndex + 1 ) {
			return path.vectorPath[ currentWaypointIndex + 1 ];
		}
		return targetPos;
	}
	
	
	protected override void OnEnable ()
	{
		base.OnEnable ();
	}
	
	public override void OnPathComplete (Path _p)
	{
		try {
			base.OnPathComplete (_p);
			canSearch = false;
			if (OnCompletePath != null) {
				OnCompletePath (_p);
			}
		} catch (System.Exception e) {
			Debug.LogWarning (e);	
		}

	}
	
	public override void OnTargetReached ()
	{
		base.OnTargetReached ();
		canSearch = false;
		canMove = false;
		// Restores the cached reach distance before measuring the gap, so a jump's wider radius
		// does not carry over.
		endReachedDistance = cachendReachedDistance;
		if (canJump) {
			Vector3 tPos = transform.position;
			// Flattens the height to zero before measuring the gap to the goal.
			tPos.y = 0f;
			transform.position = tPos;
			Vector3 dir = targetPos - GetFeetPosition ();
			dir = new Vector3 (dir.x * ignoreVector.x, dir.y * ignoreVector.y, dir.z * ignoreVector.z);
			
			// With canJump still set, a remaining gap larger than the reach distance means the
			// path stopped short of the goal.
			if (dir.magnitude > endReachedDistance) {
				if (!isDoneJump) {
					doJump ();
					return;
				} else {
					SearchPathWithJump ();
					return;
				}
			}
		}
		if (OnArrive != null) {
			OnArrive (this);
		}
	}
	
	public void doJump ()
	{
		try {
			Vector3 oPos = transform.position;
			_endReachedDistance = 15f;
			isDoneJump = true;
			Vector3 dir = targetPos - GetFeetPosition ();
			float m = dir.magnitude;
			Vector3 d = dir.normalized * AstarPath.active.astarData.gridGraph.nodeSize * 20;
			d = dir;

			Vector3 nextPos = GetFeetPosition () + d;
			// Appends the goal itself as a final waypoint and clears TargetReached, so movement
			// resumes straight toward it.
			path.vectorPath.Add (nextPos); //设置最终目标
			TargetReached = false;
			canMove = true;
		} catch (System.Exception e) {
			Debug.LogWarning (e);	
		}

	}
	
	protected override void RotateTowards (Vector3 dir)
	{
		base.RotateTowards (dir);
	}
	
	public override void SearchPath ()
	{
		// A plain search clears canJump, so arriving short of the goal fires OnArrive instead of
		// jumping.
		canJump = false;
		base.SearchPath ();
	}
	
	public void SearchPathWithJump (Vector3 toPos)
	{
		target = null;
		targetPos = toPos;
		SearchPathWithJump ();
	}
	
	public void SearchPathWithJump ()
	{
		canJump = true;
		isDoneJump = false;
		canReach (targetPos, endReachedDistance, canArriveTarget, cannotArriveTarget);
	}
	
	void canArriveTarget (Path p)
	{
		// The path reaches the goal, so no jump is needed on arrival.
		canJump = false;
		OnPathComplete (p);
		canMove = true;
	}
	
	void cannotArriveTarget (Path p)
	{
		OnPathComplete (p);
		canMove = true;
	}
	
	protected override void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update ();
	}
	
	public void canReach (Vector3 pos, float distance, OnPathDelegate canReachCallback, OnPathDelegate cannotReachCallback)
	{
		endPos = pos;
		// A distance below 0.001 becomes 0.2. For example, passing 0 tests reach within 0.2 units.
		reachDistance = distance < 0.001f ? 0.2f : distance;
		this.canReachCallback = canReachCallback;
		this.cannotReachCallback = cannotReachCallback;
		AstarPath.StartPath (ABPath.Construct (GetFeetPosition (), pos, OnPathCompleteForReach));
	}
	
	public void canReach (Transform tr, float distance, OnPathDelegate canReachCallback, OnPathDelegate cannotReachCallback)
	{
		this.canReachCallback = canReachCallback;
		this.cannotReachCallback = cannotReachCallback;
		canReach (tr.position, distance, canReachCallback, cannotReachCallback);
	}
	
	
	void OnPathCompleteForReach (Path p)
	{
		try {
			base.OnPathComplete (p);
			// A failed, null or empty path counts as unreachable.
			if (p == null || p.error || p.vectorPath == null || p.vectorPath.Count == 0) {
				if (cannotReachCallback != null) {
					cannotReachCallback (p);
				}
				return;
			}
			int index = p.vectorPath.Count - 1;
			Vector3 dir = endPos - (Vector3)p.vectorPath [index];
			// ignoreVector masks axes before the distance test. With (1,0,1), a height difference
			// is ignored.
			dir = new Vector3 (dir.x * ignoreVector.x, dir.y * ignoreVector.y, dir.z * ignoreVector.z);
			if (dir.magnitude <= reachDistance) {
				if (canReachCallback != null) {
					canReachCallback (p);
				}
			} else {
				if (cannotReachCallback != null) {
					cannotReachCallback (p);
				}
			}
		} catch (Exception e) {
			// Any exception is reported as unreachable, so the caller still gets a callback.
			if (cannotReachCallback != null) {
				cannotReachCallback (p);
			}
			Debug.LogError (e.ToString ());
		}
	}

}
