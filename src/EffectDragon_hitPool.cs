/*
 * Pools EffectDragon_hit components: createObject clones the fight/EffectDragon_hit resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class EffectDragon_hitPool : AbstractObjectPool<EffectDragon_hit>
{
	public EffectDragon_hitPool()
	{
	}

	public override EffectDragon_hit createObject()
	{
		GameObject go = Utl.cloneRes("fight/EffectDragon_hit");
		return go.GetComponent<EffectDragon_hit>();
	}

	public override EffectDragon_hit resetObject(EffectDragon_hit t)
	{
		return t;
	}
}
