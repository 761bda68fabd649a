/*
 * Pools STown_Hall components taken from the buildings/Prefab/Goblin_main_building resource;
 * resetObject returns each object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GoblinMainPool : AbstractObjectPool<STown_Hall>
{
	public GoblinMainPool()
	{
	}

	public override STown_Hall createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Goblin_main_building");
		return go.GetComponent<STown_Hall>();
	}

	public override STown_Hall resetObject(STown_Hall t)
	{
		return t;
	}
}
