/*
 * Pools SGold_Mine components: createObject clones the buildings/Prefab/Gold_Mine resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GoldMinePool : AbstractObjectPool<SGold_Mine>
{
	public GoldMinePool()
	{
	}

	public override SGold_Mine createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Gold_Mine");
		return go.GetComponent<SGold_Mine>();
	}

	public override SGold_Mine resetObject(SGold_Mine t)
	{
		return t;
	}
}
