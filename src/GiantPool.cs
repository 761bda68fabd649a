/*
 * Pools SFGiant components: createObject clones the characters/giant resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GiantPool : AbstractObjectPool<SFGiant>
{
	public GiantPool()
	{
	}

	public override SFGiant createObject()
	{
		GameObject go = Utl.cloneRes("characters/giant");
		return go.GetComponent<SFGiant>();
	}

	public override SFGiant resetObject(SFGiant t)
	{
		return t;
	}
}
