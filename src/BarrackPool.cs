/*
 * Pools SBarrack components: createObject clones the buildings/Prefab/Barrack resource, and
 * resetObject returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BarrackPool : AbstractObjectPool<SBarrack>
{
	public BarrackPool()
	{
	}

	public override SBarrack createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Barrack");
		return go.GetComponent<SBarrack>();
	}

	public override SBarrack resetObject(SBarrack t)
	{
		return t;
	}
}
