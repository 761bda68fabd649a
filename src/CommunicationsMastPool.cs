/*
 * Pools CommunicationsMast components: createObject clones the
 * buildings/Prefab/Communications_mast resource, and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class CommunicationsMastPool : AbstractObjectPool<CommunicationsMast>
{
	public CommunicationsMastPool()
	{
	}

	public override CommunicationsMast createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Communications_mast");
		return go.GetComponent<CommunicationsMast>();
	}

	public override CommunicationsMast resetObject(CommunicationsMast t)
	{
		return t;
	}
}
