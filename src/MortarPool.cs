/*
 * Pools SMortar components: createObject clones the buildings/Prefab/Mortar resource, and
 * resetObject returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class MortarPool : AbstractObjectPool<SMortar>
{
	public MortarPool()
	{
	}

	public override SMortar createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Mortar");
		return go.GetComponent<SMortar>();
	}

	public override SMortar resetObject(SMortar t)
	{
		return t;
	}
}
