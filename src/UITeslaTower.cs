/*
 * Defense-building panel for the Tesla tower, registered in static self.
 */
using UnityEngine;

public class UITeslaTower : UIDefenseBuild {

	public static UITeslaTower self;
	public UITeslaTower(){
		self = this;
	}
}
