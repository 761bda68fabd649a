/*
 * Pools EffectHit components: createObject clones the fight/hit resource, and resetObject returns
 * it unchanged.
 */
using UnityEngine;

public class EffectHitPool : AbstractObjectPool<EffectHit>
{
	public EffectHitPool()
	{
	}

	public override EffectHit createObject()
	{
		GameObject go = Utl.cloneRes("fight/hit");
		return go.GetComponent<EffectHit>();
	}

	public override EffectHit resetObject(EffectHit t)
	{
		return t;
	}
}
