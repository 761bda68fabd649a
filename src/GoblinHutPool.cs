/*
 * Pools GoblinHut components: createObject clones the buildings/Prefab/Goblin_hut resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GoblinHutPool : AbstractObjectPool<GoblinHut>
{
	public GoblinHutPool()
	{
	}

	public override GoblinHut createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Goblin_hut");
		return go.GetComponent<GoblinHut>();
	}

	public override GoblinHut resetObject(GoblinHut t)
	{
		return t;
	}
}
