/*
 * Pools SSpell_Forge components: createObject clones the buildings/Prefab/Spell_Forge resource,
 * and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class SpellForgePool : AbstractObjectPool<SSpell_Forge>
{
	public SpellForgePool()
	{
	}

	public override SSpell_Forge createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Spell_Forge");
		return go.GetComponent<SSpell_Forge>();
	}

	public override SSpell_Forge resetObject(SSpell_Forge t)
	{
		return t;
	}
}
