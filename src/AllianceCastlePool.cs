/*
 * Pools SAlliance_Castle components: createObject clones the buildings/Prefab/Alliance_Castle
 * resource, and resetObject hands the object back unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class AllianceCastlePool : AbstractObjectPool<SAlliance_Castle>
{
	public AllianceCastlePool()
	{
	}

	public override SAlliance_Castle createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Alliance_Castle");
		return go.GetComponent<SAlliance_Castle>();
	}

	public override SAlliance_Castle resetObject(SAlliance_Castle t)
	{
		return t;
	}
}
