/*
 * Pools SCannon components: createObject clones the buildings/Prefab/Cannon resource, and
 * resetObject returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class CannonPool : AbstractObjectPool<SCannon>
{
	public CannonPool()
	{
	}

	public override SCannon createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Cannon");
		return go.GetComponent<SCannon>();
	}

	public override SCannon resetObject(SCannon t)
	{
		return t;
	}
}
