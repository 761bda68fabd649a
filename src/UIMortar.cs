/*
 * Defense-building panel for the mortar, registered in static self.
 */
using UnityEngine;

public class UIMortar : UIDefenseBuild {

	public static UIMortar self;
	public UIMortar(){
		self = this;
	}
}
