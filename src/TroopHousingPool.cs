/*
 * Pools STroop_Housing components: createObject clones the buildings/Prefab/Troop_Housing
 * resource, and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TroopHousingPool : AbstractObjectPool<STroop_Housing>
{
	public TroopHousingPool()
	{
	}

	public override STroop_Housing createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Troop_Housing");
		return go.GetComponent<STroop_Housing>();
	}

	public override STroop_Housing resetObject(STroop_Housing t)
	{
		return t;
	}
}
