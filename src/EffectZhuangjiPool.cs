/*
 * Pools EffectZhuangji components: createObject clones the fight/EffectZhuangji resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class EffectZhuangjiPool : AbstractObjectPool<EffectZhuangji>
{
	public EffectZhuangjiPool()
	{
	}

	public override EffectZhuangji createObject()
	{
		GameObject go = Utl.cloneRes("fight/EffectZhuangji");
		return go.GetComponent<EffectZhuangji>();
	}

	public override EffectZhuangji resetObject(EffectZhuangji t)
	{
		return t;
	}
}
