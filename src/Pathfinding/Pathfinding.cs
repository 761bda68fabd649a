using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Distance estimate toward the target. None gives no estimate, so the search expands without
/// guidance.
/// </summary>
public enum Heuristic {
	Manhattan,
	DiagonalManhattan,
	Euclidean,
	None
}

/// <summary>
/// Selects which value colours graph nodes. G is the cost so far, H is the estimate to the target,
/// and F = G + H.
/// </summary>
public enum GraphDebugMode {
	Areas,
	G,
	H,
	F,
	Penalty,
	Connections,
	Tags,
}

/** How to log information about calculated paths.
 * \ingroup pathfinders
 */
public enum PathLog {
/** Do not log anything.
 * This will give you optimal speed with only basic warnings printed to the console */
	None,
/** Log basic things like length, node counts, that sort of thing */
	Normal,
/** Log heavy stuff like all nodes which was unable to be surrounded during flood filling.
 * This can be used to debug if a graph is broken or not, but at a performance cost for the scanning phase */
	Heavy,
/** A more light-weight alternative to the Heavy option, will only print info about how many nodes were incorrectly handled. Does not slow down calculations as much as Heavy does */
	InGame,
/** Only log errors. Slightly faster than Normal */
	OnlyErrors
}

/** Internal state of a path */
public enum PathState
{
/** Internal state */
	Created,
/** Internal state */
	PathQueue,
/** Internal state */
	Processing,
/** Internal state */
	ReturnQueue,
/** Internal state */
	Returned,
}

/// <summary>
/// Partial means the path only reaches the closest node that could be reached, not the target.
/// </summary>
public enum PathCompleteState {
	NotCalculated,
	Error,
	Complete,
	Partial
}

public enum ConnectionType {
	Connection,
	ModifyNode
}

/// <summary>
/// Fills left and right with the portal end points between nodes sIndex and eIndex of path.
/// </summary>
public interface IFunnelGraph {
	void BuildFunnelCorridor (List<Pathfinding.Node> path, int sIndex, int eIndex, List<Vector3> left, List<Vector3> right);

	void AddPortal (Pathfinding.Node n1, Pathfinding.Node n2, List<Vector3> left, List<Vector3> right);
}

/// <summary>
/// Given the path and the current position, returns the next points to move toward.
/// </summary>
public delegate Vector3[] GetNextTargetDelegate (Pathfinding.Path p, Vector3 currentPosition);
public delegate void NodeDelegate (Pathfinding.Node node);
public delegate void OnGraphDelegate (Pathfinding.NavGraph graph);
public delegate void OnPathDelegate (Pathfinding.Path p);
public delegate void OnScanDelegate (AstarPath script);
public delegate void OnVoidDelegate ();

namespace Pathfinding {
	/// <summary>
	/// Eight adds diagonal neighbours to the four orthogonal ones.
	/// </summary>
	public enum NumNeighbours {
		Four,
		Eight
	}
	
	/// <summary>
	/// Shape used for grid collision checks. Ray tests with a raycast only.
	/// </summary>
	public enum ColliderType {
		Sphere,
		Capsule,
		Ray
	}

	public enum RayDirection {
		Up,
		Down,
		Both
	}

	public interface INavmesh {
		Int3[] vertices { get; set; }
		BBTree bbTree { get; set; }
	}
	
	public interface IUpdatableGraph {
		void UpdateArea (GraphUpdateObject o);
	}

	public interface IRaycastableGraph {
		/** Linecast from start to end */
		bool Linecast (Vector3 start, Vector3 end);

		/// <summary>
		/// hint is a node near start that the graph may use to begin the lookup.
		/// </summary>
		bool Linecast (Vector3 start, Vector3 end, Node hint);

		/** Linecast from start to end. Returns hit info and optionally the node which was hit */
		bool Linecast (Vector3 start, Vector3 end, Node hint, out GraphHitInfo hit);
	}

	/// <summary>
	/// DeSerializeSettings must read settings in the same order that SerializeSettings wrote them.
	/// </summary>
	public interface ISerializableObject {
		void SerializeSettings (AstarSerializer serializer);

		void DeSerializeSettings (AstarSerializer serializer);
	}

	public interface ISerializableGraphEditor {
		void SerializeSettings (NavGraph target, AstarSerializer serializer);

		void DeSerializeSettings (NavGraph target, AstarSerializer serializer);
	}
}
