/*
 * Pools SAir_Defense components: createObject clones the buildings/Prefab/Air_Defense resource,
 * and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class AirDefensePool : AbstractObjectPool<SAir_Defense>
{
	public AirDefensePool()
	{
	}

	public override SAir_Defense createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Air_Defense");
		return go.GetComponent<SAir_Defense>();
	}

	public override SAir_Defense resetObject(SAir_Defense t)
	{
		return t;
	}
}
