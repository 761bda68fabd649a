/*
 * Pools STombStone components: createObject clones the obstacies/Prefab/TombStone resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TombStonePool : AbstractObjectPool<STombStone>
{
	public TombStonePool()
	{
	}

	public override STombStone createObject()
	{
		GameObject go = Utl.cloneRes("obstacies/Prefab/TombStone");
		return go.GetComponent<STombStone>();
	}

	public override STombStone resetObject(STombStone t)
	{
		return t;
	}
}
