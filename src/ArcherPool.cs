/*
 * Pools SFArcher components: createObject clones the characters/archer resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ArcherPool : AbstractObjectPool<SFArcher>
{
	public ArcherPool()
	{
	}

	public override SFArcher createObject()
	{
		GameObject go = Utl.cloneRes("characters/archer");
		return go.GetComponent<SFArcher>();
	}

	public override SFArcher resetObject(SFArcher t)
	{
		return t;
	}
}
