/*
 * Defense-building panel for the wizard tower, registered in static self.
 */
using UnityEngine;

public class UIWizardTower : UIDefenseBuild {

	public static UIWizardTower self;
	public UIWizardTower(){
		self = this;
	}
}
