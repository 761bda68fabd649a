/*
 * Pools SFCharacterDie components: createObject clones the characters/die resource, and
 * resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class DiePool : AbstractObjectPool<SFCharacterDie>
{
	public DiePool()
	{
	}

	public override SFCharacterDie createObject()
	{
		GameObject go = Utl.cloneRes("characters/die");
		return go.GetComponent<SFCharacterDie>();
	}

	public override SFCharacterDie resetObject(SFCharacterDie t)
	{
		return t;
	}
}
