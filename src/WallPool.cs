/*
 * Pools Wall components: createObject clones the buildings/Prefab/Wall resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WallPool : AbstractObjectPool<Wall>
{
	public WallPool()
	{
	}

	public override Wall createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Wall");
		return go.GetComponent<Wall>();
	}

	public override Wall resetObject(Wall t)
	{
		return t;
	}
}
