/*
 * Pools EffectSmoke_s1 components: createObject clones the fight/Smoke_s1 resource, and
 * resetObject returns it unchanged.
 */
using UnityEngine;

public class EffectSmoke_s1Pool : AbstractObjectPool<EffectSmoke_s1>
{
	public EffectSmoke_s1Pool()
	{
	}

	public override EffectSmoke_s1 createObject()
	{
		GameObject go = Utl.cloneRes("fight/Smoke_s1");
		return go.GetComponent<EffectSmoke_s1>();
	}

	public override EffectSmoke_s1 resetObject(EffectSmoke_s1 t)
	{
		return t;
	}
}
