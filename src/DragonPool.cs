/*
 * Pools SFDragon components: createObject clones the characters/dragon resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class DragonPool : AbstractObjectPool<SFDragon>
{
	public DragonPool()
	{
	}

	public override SFDragon createObject()
	{
		GameObject go = Utl.cloneRes("characters/dragon");
		return go.GetComponent<SFDragon>();
	}

	public override SFDragon resetObject(SFDragon t)
	{
		return t;
	}
}
