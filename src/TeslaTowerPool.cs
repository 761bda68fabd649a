/*
 * Pools STesla_Tower components: createObject clones the buildings/Prefab/Tesla_Tower resource,
 * and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TeslaTowerPool : AbstractObjectPool<STesla_Tower>
{
	public TeslaTowerPool()
	{
	}

	public override STesla_Tower createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Tesla_Tower");
		return go.GetComponent<STesla_Tower>();
	}

	public override STesla_Tower resetObject(STesla_Tower t)
	{
		return t;
	}
}
