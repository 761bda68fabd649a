/*
 * Sets up a mortar building's on-map placement and drives its idle turret facing through SRole
 * animations, using a 1 to 12 dial for direction. palyDial picks the facing toward a target and
 * either holds it or starts ldle2. ldle2 re-invokes itself after a random delay and sweeps the
 * barrel one dial to either side of the centre. dial1, dial2, dial3, count and isbool are the
 * state that palyDial resets and ldle2 advances.
 */
using UnityEngine;
using UICamera = UICameraEx;
using pumpkin.display;

public class SMortar : SBuilding {
	/// <summary>
	/// Dial one step counter-clockwise of dial2, wrapped so 0 becomes 12; filled by palyDial when
	/// turning.
	/// </summary>
	private int dial1=0;
	private int dial2=0;
	private int dial3=0;
	/// <summary>
	/// Position in the dial1/dial2/dial3 sweep; isbool says whether ldle2 is moving up toward 3 or
	/// down toward 1.
	/// </summary>
	private int count=1;
	private bool isbool=true;
	public void initLocalPosition (){
		if (initXY==Vector3.zero) {
			// A unit that has no saved position is stacked by tile size; for example _num 3 gives
			// y = 777 - 63 = 714.
			int y=777-tiled._num*21;
			transform.localPosition=new Vector3(0,y,0);
		} else {
			// A saved position brings back the placed look: fence and range panels are destroyed,
			// the main panel, shadow and slider are shown, and dragging is allowed again.
			sfWorker=null;
			if(mainPanel!=null)NGUITools.SetActive(mainPanel.gameObject, true);
			if(shadowSprite!=null)NGUITools.SetActive(shadowSprite.gameObject, true);
			if(rangePanel!=null)Destroy(rangePanel.gameObject);
			if(minRangePanel!=null)Destroy(minRangePanel.gameObject);
			if(slider!=null)NGUITools.SetActive(slider.gameObject, true);
			Transform fence_const=transform.Find("Fence_const");
			if(fence_const!=null)Destroy(fence_const.gameObject);
			if(Obstacle!=null)NGUITools.SetActive(Obstacle, true);
			if(ruinsSprite!=null)NGUITools.SetActive(ruinsSprite.gameObject, false);
			
			transform.localPosition=initXY;
			
			isClick=true;
			isDrag=true;
		}
		
		NGUITools.SetActive(gameObject,true);
		
		mapXY=Vector2.zero;
	}

	/// <summary>
	/// 播放转向动作.
	/// </summary>
	/// <param name="turn">转弯.</param>
	/// <param name="to">迎战位置.</param>
	/// <param name="attack">攻击动作.</param>
	public void palyDial(bool turn,Vector2 to,bool attack = false){
		count=1;
		isbool=true;
		dial2= Utl.getMoveDirectionDial(this.transform.localPosition, to);

		if(!attack){

			//朝北
			dial2+=6;
			dial2=dial2>12?dial2-12:dial2;
				
		}

		if (turn) {
			// Any pending sweep is stopped before a new facing is set, so two ldle2 chains never
			// run at once.
			CancelInvoke("ldle2");
			dial1=dial2-1;
			dial1=dial1<1?12:dial1;

			dial3=dial2+1;
			dial3=dial3>12?1:dial3;

			ldle2();
		} else {
			CancelInvoke("ldle2");
			sRole.ldle(dial2);
		}
	}

	public void palyDial2(){
		sRole.ldle(dial2);


	}
	
	/// <summary>
	///战斗move
	/// </summary>
	/// <param name="to">目标位置</param>
	public void palyAttack(Vector2 to){
		dial2= Utl.getMoveDirectionDial(this.transform.localPosition, to);
		sRole.attack(dial2);
	}
	private void ldle2(){
		// Starting from count 1, isbool true, successive calls give count 2, 3, 2, 1, 2, ..., so
		// the sweep plays dial2, dial3, dial2, dial1 and repeats.
		if(count<3&&isbool){
			count++;
			isbool=count>=3?false:true;
		}else{
			count--;
			isbool=count<=1?true:false;	
		}
		
		switch(count){
		case 1:
			sRole.ldle(dial1);
			break;
		case 2:
			sRole.ldle(dial2);
			break;
		case 3:
			sRole.ldle(dial3);
			break;
		}
		// The next step comes after a random whole-second delay, which keeps the sweep irregular.
		int time= Toolkit.NumEx.NextInt(1,5);
		Invoke("ldle2",time);
	}

}
