/*
 * Pools SWizard_Tower components: createObject clones the buildings/Prefab/Wizard_Tower resource,
 * and resetObject returns the object unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WizardTowerPool : AbstractObjectPool<SWizard_Tower>
{
	public WizardTowerPool()
	{
	}

	public override SWizard_Tower createObject()
	{
		GameObject go = Utl.cloneRes("buildings/Prefab/Wizard_Tower");
		return go.GetComponent<SWizard_Tower>();
	}

	public override SWizard_Tower resetObject(SWizard_Tower t)
	{
		return t;
	}
}
