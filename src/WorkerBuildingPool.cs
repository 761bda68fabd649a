/*
 * Pools SWorker_Building components: createObject clones the buildings/Prefab/Worker_Building
 * resource, and resetObject returns the object unchanged.
 */
using UnityEngine;

public class WorkerBuildingPool : AbstractObjectPool<SWorker_Building>
{
	public WorkerBuildingPool()
	{
	}

	public override SWorker_Building createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Worker_Building");
		return go.GetComponent<SWorker_Building>();
	}

	public override SWorker_Building resetObject(SWorker_Building t)
	{
		return t;
	}
}
