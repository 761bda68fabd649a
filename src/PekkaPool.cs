/*
 * Pools SFPekka components: createObject clones the characters/pekka resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PekkaPool : AbstractObjectPool<SFPekka>
{
	public PekkaPool()
	{
	}

	public override SFPekka createObject()
	{
		GameObject go = Utl.cloneRes("characters/pekka");
		return go.GetComponent<SFPekka>();
	}

	public override SFPekka resetObject(SFPekka t)
	{
		return t;
	}
}
