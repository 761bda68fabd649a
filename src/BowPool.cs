/*
 * Pools SBow components: createObject clones the buildings/Prefab/Bow resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BowPool : AbstractObjectPool<SBow>
{
	public BowPool()
	{
	}

	public override SBow createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Bow");
		return go.GetComponent<SBow>();
	}

	public override SBow resetObject(SBow t)
	{
		return t;
	}
}
