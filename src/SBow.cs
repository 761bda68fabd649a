/*
 * Places a bow building and points its single role at one of twelve dial positions. palyDial picks
 * a facing from the target, shifted by six unless attacking. It then either holds that facing or
 * starts ldle2, a self-rescheduling sweep across the facing and its two neighbours. palyAttack and
 * getAttackPoint use the same dial2.
 */
using UnityEngine;

public class SBow : SBuilding
{
    /// <summary>
    /// Values run from 1 to 12: dial2 is the facing, and dial1 and dial3 are its neighbours,
    /// wrapping 12 to 1.
    /// </summary>
    int dial1, dial2, dial3;


    int count = 1;
    bool isbool = true;
    public GameObject attackPoints;

    public SBow(){
		
	}

    public void initLocalPosition()
    {
		if(initXY==Vector3.zero){
			int z = 777 - (this.tiled._num*21);
			this.transform.localPosition = new Vector3 (0, z, 0);
		}else{
            sfWorker = null;
			//mainPanel
			if(mainPanel!=null){
				NGUITools.SetActive(mainPanel.gameObject,true);
			}
			//shadow 
			if(shadowSprite!=null){
			   NGUITools.SetActive(shadowSprite.gameObject,true);
			}
			if(rangePanel!=null){
				Object.Destroy(rangePanel.gameObject);
			}
			if(minRangePanel!=null){
				Object.Destroy(minRangePanel.gameObject);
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


   //  offensive
    public void palyDial(bool turn, Vector2 to, bool attack = false)
    {
        count = 1;
        isbool = true;

        dial2 = Utl.getMoveDirectionDial(this.transform.localPosition, to);

        if (!attack)
        {                
            // This adds six with wrap past 12: 9 becomes 15 and then 3, while 6 becomes 12 and
            // stays.
            dial2 += 6;
            dial2 = dial2 > 12 ? dial2 - 12 : dial2;
        }

        if (turn)
        {
            // Cancelling first keeps only one ldle2 chain alive; the else branch cancels too, so a
            // held facing stays put.
            CancelInvoke("ldle2");

            dial1 = dial2 - 1;
            dial1 = dial1 < 1 ? 12 : dial1;

            dial3 = dial2 + 1;
            dial3 = dial3 > 12 ? 1 : dial3;
            ldle2();

        }
        else
        {
            CancelInvoke("ldle2");
            sRole.ldle(dial2);
        }
    }

    public void palyDial2()
    {
        sRole.ldle(dial2);
    }

    public void palyAttack(Vector2 to)
    {
        dial2 = Utl.getMoveDirectionDial(this.transform.localPosition, to);
        sRole.attack(dial2);
    }

    public Vector3 getAttackPoint()
    {
        // The method looks for a child named after the current dial, such as point_3, and falls
        // back to the building's own position when none exists.
        string name = "point_" + dial2;
        Transform t = attackPoints.transform.FindChild(name);
        if (t != null)
        {
            return t.localPosition;
        }
        return this.transform.localPosition;
    }

    void ldle2()
    {
        // count bounces between 1 and 3, so from 1 it runs 2, 3, 2, 1, 2, showing dial1, dial2 or
        // dial3 in turn. Each step schedules the next after a random delay of NextInt(1, 5)
        // seconds.
        if (count < 3 && isbool)
        {
            count++;
            isbool = count >= 3 ? false : true;
        }
        else
        {
            count--;
            isbool = count <= 1 ? true : false;
        }
        switch (count)
        {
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
        int sec = Toolkit.NumEx.NextInt(1, 5);
        Invoke("ldle2", sec);
    }
}
