/*
 * Pools SFWizard components: createObject clones the characters/wizard resource, and resetObject
 * returns it unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WizardPool : AbstractObjectPool<SFWizard>
{
	public WizardPool()
	{
	}

	public override SFWizard createObject()
	{
		GameObject go = Utl.cloneRes("characters/wizard");
		return go.GetComponent<SFWizard>();
	}

	public override SFWizard resetObject(SFWizard t)
	{
		return t;
	}
}
