/*
 * Pools SFHealer components: createObject clones the characters/healer resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class HealerPool : AbstractObjectPool<SFHealer>
{
	public HealerPool()
	{
	}

	public override SFHealer createObject()
	{
		GameObject go = Utl.cloneRes("characters/healer");
		return go.GetComponent<SFHealer>();
	}

	public override SFHealer resetObject(SFHealer t)
	{
		return t;
	}
}
