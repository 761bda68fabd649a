/*
 * Pools SElixir_Storage components: createObject clones the buildings/Prefab/Elixir_Storage
 * resource, and resetObject hands the object back unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ElixirStoragePool : AbstractObjectPool<SElixir_Storage>
{
	public ElixirStoragePool()
	{
	}

	public override SElixir_Storage createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Elixir_Storage");
		return go.GetComponent<SElixir_Storage>();
	}

	public override SElixir_Storage resetObject(SElixir_Storage t)
	{
		return t;
	}
}
