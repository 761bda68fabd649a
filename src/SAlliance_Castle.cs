/*
 * Places an alliance castle, shows the alliance badge when it applies, and releases the alliance's
 * stored troops once per placement. initLocalPosition re-arms the isAttack guard and palyAttack
 * consumes it. deployCharacter then spawns the troops one unit at a time on a 0.2 second chain.
 */
using UnityEngine;
using System.Collections;

public class SAlliance_Castle : SBuilding
{
     

	//是否已经发动过攻击 
	bool isAttack = true;

	ArrayList list=new ArrayList();

    public UISprite icon;

	public SAlliance_Castle(){
		
	}
	
	public void initLocalPosition(){	
		isAttack = true;
		if(initXY==Vector3.zero){
			// With no saved position the castle is stacked by tiled._num; for example, _num 3
			// gives y = 777 - 63 = 714.
			int z = 777 - (this.tiled._num*21);
			this.transform.localPosition = new Vector3 (0, z, 0);
		}else{
			sfWorker=null;
			//mainPanel
			if(mainPanel!=null){
				NGUITools.SetActive(mainPanel.gameObject,true);
			}
			if(rangePanel!=null){
				Object.Destroy(rangePanel.gameObject);
			}
			if(minRangePanel!=null){
				Object.Destroy(minRangePanel.gameObject);
			}
			//shadow 
			if(shadowSprite!=null){
				NGUITools.SetActive(shadowSprite.gameObject,true);
			}
			//slider
			if(slider!=null){
				NGUITools.SetActive(slider.gameObject,true);
			}
			// fence
			Transform t = transform.Find ("Fence_const");
			if(t!=null){
				Object.Destroy(t.gameObject);
			}
			// obstacle
			if(Obstacle != null){
				NGUITools.SetActive(Obstacle,true);
			}
			if(ruinsSprite!=null){
				NGUITools.SetActive(ruinsSprite.gameObject,false);
			}
			this.transform.localPosition  = initXY;
			isClick = true ;
			isDrag = true ;
		}
		NGUITools.SetActive (this.gameObject, true);
		mapXY = Vector2.zero;
	}

    public void init()
    {
        StAlliance st = STown.stUser.alliance;
        // The badge shows only for an alliance id above zero and a built level above zero; st.icon
        // indexes UIOwnerAC.icons.
        if (st != null && st.id > 0&&stBuilding.lvl>0)
        {
            string spriteName = (string)UIOwnerAC.icons[st.icon];
            icon.spriteName = spriteName;
            NGUITools.SetActive(icon.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(icon.gameObject, false);
        }
    }

	public void palyAttack(){
		if (isAttack) {
			isAttack = false;
            FData.sendAllianceCharacter();  
            list=STown.stUser.allianceCharacters;  
			deployCharacter();			
		}
	}

	public void deployCharacter(){
		// Each call spawns at most one unit: it decrements the first entry with units left and
		// reschedules itself. Entries with num 2 and 1 spawn at 0, 0.2 and 0.4 seconds, and the
		// call at 0.6 finds nothing, which ends the chain.
		foreach(StCharacter s in list){
			int num = s.num;
			if (num > 0) {
			    Database.Character cs = data.DCharacters.getByGidAndLvl(s.characterId, s.lvl);
				SCfg.self.battle.deployCharacter(cs.Name, cs.Lvl, door.transform.position,null,SCfg.self.battle.defense,STown.stUser.alliance.icon);
				s.num--;
			    Invoke("deployCharacter",0.2f);
				return;
			}
		}
	}
}
