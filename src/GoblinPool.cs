/*
 * Pools SFGoblin components: createObject clones the characters/goblin resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GoblinPool : AbstractObjectPool<SFGoblin>
{
	public GoblinPool()
	{
	}

	public override SFGoblin createObject()
	{
		GameObject go = Utl.cloneRes("characters/goblin");
		return go.GetComponent<SFGoblin>();
	}

	public override SFGoblin resetObject(SFGoblin t)
	{
		return t;
	}
}
