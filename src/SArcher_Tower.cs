/*
 * Places an archer tower and turns the soldiers on it toward a target. initLocalPosition stacks an
 * unsaved tower or restores a placed one. The play methods turn every role in sRoles and store the
 * direction in dial2, so palyDial2 can replay it.
 */
using UnityEngine;
using System.Collections;

public class SArcher_Tower : SBuilding
{
    public static ArrayList soldierCoordinates;
    Utl.Direction dial2=Utl.Direction.forward;

	public SArcher_Tower(){
		
	}

    public void initLocalPosition()
    {
		// Unsaved towers are stacked by tiled._num; for example, _num 2 gives y = 777 - 42 = 735.
		// Saved towers have their construction leftovers removed.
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

    public static ArrayList getSoldierCoordinates(int lvl)
    {
        // The list is built once and cached in a static field shared by every tower, so the first
        // call's lvl decides the offsets. For example, lvl 2 gives (0,37,-6), (13.5,50,-5) and
        // (-13.5,50,-5) for all later calls.
        if (soldierCoordinates == null || soldierCoordinates.Count < 1)
        {
            soldierCoordinates = new ArrayList();

            Vector3 xy = new Vector3(0, 35 + lvl, -6);
            Vector3 xy2 = new Vector3(13.5f, 48 + lvl, -5);
            Vector3 xy3 = new Vector3(-13.5f, 48 + lvl, -5);
            soldierCoordinates.Add(xy);
            soldierCoordinates.Add(xy2);
            soldierCoordinates.Add(xy3);
        }
        return soldierCoordinates;
    }

    public void palyDial(Vector2 to)
    {
        // The target is passed first and the tower second, the reverse of palyAttack, and the
        // action played is idle.
        dial2 = Utl.getMoveDirection2(to, this.transform.localPosition);
        foreach (SRole sr in sRoles)
        {
            sr.playAction(dial2, ERole.Action.idle);
        }
    }

    public void palyDial2()
    {
        foreach (SRole sr in sRoles)
        {
            sr.playAction(dial2, ERole.Action.idle);
        }
    }

    public void palyAttack(Vector2 to)
    {
        
        dial2 = Utl.getMoveDirection2(this.transform.localPosition, to);
        foreach (SRole sr in sRoles)
        {
            sr.playAction(dial2, ERole.Action.attack);
        }
    }
}
