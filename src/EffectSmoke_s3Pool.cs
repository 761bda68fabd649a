/*
 * Pools EffectSmoke_s3 components: createObject clones the fight/Smoke_s3 resource, and
 * resetObject returns it unchanged.
 */
using UnityEngine;

public class EffectSmoke_s3Pool : AbstractObjectPool<EffectSmoke_s3>
{
	public EffectSmoke_s3Pool()
	{
	}

	public override EffectSmoke_s3 createObject()
	{
		GameObject go = Utl.cloneRes("fight/Smoke_s3");
		return go.GetComponent<EffectSmoke_s3>();
	}

	public override EffectSmoke_s3 resetObject(EffectSmoke_s3 t)
	{
		return t;
	}
}
