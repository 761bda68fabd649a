/*
 * Pools EffectSmoke_s4 components: createObject clones the fight/Smoke_s4 resource, and
 * resetObject returns it unchanged.
 */
using UnityEngine;

public class EffectSmoke_s4Pool : AbstractObjectPool<EffectSmoke_s4>
{
	public EffectSmoke_s4Pool()
	{
	}

	public override EffectSmoke_s4 createObject()
	{
		GameObject go = Utl.cloneRes("fight/Smoke_s4");
		return go.GetComponent<EffectSmoke_s4>();
	}

	public override EffectSmoke_s4 resetObject(EffectSmoke_s4 t)
	{
		return t;
	}
}
