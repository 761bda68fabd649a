/*
 * Pools SFBalloon components: createObject clones the characters/balloon resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BalloonPool : AbstractObjectPool<SFBalloon>
{
	public BalloonPool()
	{
	}

	public override SFBalloon createObject()
	{
		GameObject go = Utl.cloneRes("characters/balloon");
		return go.GetComponent<SFBalloon>();
	}

	public override SFBalloon resetObject(SFBalloon t)
	{
		return t;
	}
}
