/*
 * Pools EdgeObj components: createObject clones the ui/prefab/Edge resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class EdgePool : AbstractObjectPool<EdgeObj>
{
	public EdgePool()
	{
	}

	public override EdgeObj createObject()
	{
		GameObject go = Utl.cloneRes("ui/prefab/Edge");
		return go.GetComponent<EdgeObj>();
	}

	public override EdgeObj resetObject(EdgeObj t)
	{
		return t;
	}
}
