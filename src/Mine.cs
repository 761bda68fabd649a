/*
 * A trap that reveals itself when it attacks. palyAttack shows the panel on the first call and
 * replays idle on later calls, then runs doAttack by name one second later.
 */
using UnityEngine;

public class Mine : STrap {
	bool isShow = false;
	public void palyDial(){
		sRole.trapldle ();
	}
	public void palyAttack(){
		if(!isShow){
			show ();
		}else{
			palyDial ();
		}
		Invoke ("doAttack", 1f);
	}
	public void show(){
		// isShow keeps the panel from being shown twice.
		if (!isShow) {
			NGUITools.SetActive (mainPanel.gameObject, true);
			isShow = true;
			palyDial();

		}
	}
	public void hide(){
		isShow = false;
		NGUITools.SetActive (mainPanel.gameObject, false);
	}



}
