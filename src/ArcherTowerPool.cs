/*
 * Pools SArcher_Tower components: createObject clones the buildings/Prefab/Archer_Tower resource,
 * and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ArcherTowerPool : AbstractObjectPool<SArcher_Tower>
{
	public ArcherTowerPool()
	{
	}

	public override SArcher_Tower createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Archer_Tower");
		return go.GetComponent<SArcher_Tower>();
	}

	public override SArcher_Tower resetObject(SArcher_Tower t)
	{
		return t;
	}
}
