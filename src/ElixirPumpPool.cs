/*
 * Pools SElixir_Pump components: createObject clones the buildings/Prefab/Elixir_Pump resource,
 * and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ElixirPumpPool : AbstractObjectPool<SElixir_Pump>
{
	public ElixirPumpPool()
	{
	}

	public override SElixir_Pump createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Elixir_Pump");
		return go.GetComponent<SElixir_Pump>();
	}

	public override SElixir_Pump resetObject(SElixir_Pump t)
	{
		return t;
	}
}
