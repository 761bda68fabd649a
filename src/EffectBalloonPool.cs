/*
 * Pools EffectBalloon components: createObject clones the fight/EffectBalloon resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class EffectBalloonPool : AbstractObjectPool<EffectBalloon>
{
	public EffectBalloonPool()
	{
	}

	public override EffectBalloon createObject()
	{
		GameObject go = Utl.cloneRes("fight/EffectBalloon");
		return go.GetComponent<EffectBalloon>();
	}

	public override EffectBalloon resetObject(EffectBalloon t)
	{
		return t;
	}
}
