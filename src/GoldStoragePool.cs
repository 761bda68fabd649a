/*
 * Pools SGold_Storage components: createObject clones the buildings/Prefab/Gold_Storage resource,
 * and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GoldStoragePool : AbstractObjectPool<SGold_Storage>
{
	public GoldStoragePool()
	{
	}

	public override SGold_Storage createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Gold_Storage");
		return go.GetComponent<SGold_Storage>();
	}

	public override SGold_Storage resetObject(SGold_Storage t)
	{
		return t;
	}
}
