/*
 * Pools SFBarbarian components: createObject clones the characters/barbarian resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BarbarianPool : AbstractObjectPool<SFBarbarian>
{
	public BarbarianPool()
	{
	}

	public override SFBarbarian createObject()
	{
		GameObject go = Utl.cloneRes("characters/barbarian");
		return go.GetComponent<SFBarbarian>();
	}

	public override SFBarbarian resetObject(SFBarbarian t)
	{
		return t;
	}
}
