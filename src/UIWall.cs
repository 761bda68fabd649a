/*
 * Building panel for walls, registered in static self.
 */
using UnityEngine;

public class UIWall : UIBuiding {

	public static UIWall self;
	public UIWall(){
		self = this;
	}
}
