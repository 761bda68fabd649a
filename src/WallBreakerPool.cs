/*
 * Pools SFWallBreaker components: createObject clones the characters/wallBreaker resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WallBreakerPool : AbstractObjectPool<SFWallBreaker>
{
	public WallBreakerPool()
	{
	}

	public override SFWallBreaker createObject()
	{
		GameObject go = Utl.cloneRes("characters/wallBreaker");
		return go.GetComponent<SFWallBreaker>();
	}

	public override SFWallBreaker resetObject(SFWallBreaker t)
	{
		return t;
	}
}
