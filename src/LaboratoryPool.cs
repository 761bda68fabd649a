/*
 * Pools SLaboratory components: createObject clones the buildings/Prefab/Laboratory resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class LaboratoryPool : AbstractObjectPool<SLaboratory>
{
	public LaboratoryPool()
	{
	}

	public override SLaboratory createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Laboratory");
		return go.GetComponent<SLaboratory>();
	}

	public override SLaboratory resetObject(SLaboratory t)
	{
		return t;
	}
}
