/*
 * Pools EffectExplosion_1 components: createObject clones the fight/Explosion_1 resource, and
 * resetObject returns the object unchanged.
 */
using UnityEngine;

public class EffectExplosion_1Pool : AbstractObjectPool<EffectExplosion_1>
{
	public EffectExplosion_1Pool()
	{
	}

	public override EffectExplosion_1 createObject()
	{
		GameObject go = Utl.cloneRes("fight/Explosion_1");
		return go.GetComponent<EffectExplosion_1>();
	}

	public override EffectExplosion_1 resetObject(EffectExplosion_1 t)
	{
		return t;
	}
}
