/*
 * Pools EffectHealer_rings components: createObject clones the fight/healer_rings resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class EffectHeadler_ringsPool : AbstractObjectPool<EffectHealer_rings>
{
	public EffectHeadler_ringsPool()
	{
	}

	public override EffectHealer_rings createObject()
	{
		GameObject go = Utl.cloneRes("fight/healer_rings");
		return go.GetComponent<EffectHealer_rings>();
	}

	public override EffectHealer_rings resetObject(EffectHealer_rings t)
	{
		return t;
	}
}
