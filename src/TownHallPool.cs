/*
 * Pools STown_Hall components: createObject clones the buildings/Prefab/Town_Hall resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TownHallPool : AbstractObjectPool<STown_Hall>
{
	public TownHallPool()
	{
	}

	public override STown_Hall createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Town_Hall");
		return go.GetComponent<STown_Hall>();
	}

	public override STown_Hall resetObject(STown_Hall t)
	{
		return t;
	}
}
