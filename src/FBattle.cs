/*
 * Drives one battle, live or replayed, over an offense side and a defense side. begain sets fight
 * mode and routes background clicks to deployment. playBack sets replay mode and deploys recorded
 * attack points one at a time on timers. Deaths go through someOneDead, which drops the unit from
 * its side and schedules the end notice when a side is no longer alive. end runs only once and
 * calls clean, which pools characters and empties every list.
 */
using UnityEngine;
using System.Collections;
using Business;
using Toolkit;
using System.Collections.Generic;


public class FBattle : MonoBehaviour
{
	public Hashtable attackersCount = new Hashtable();
	//数量

	#region 属性

	public int tm;

	//战斗剩余时间

	public int rate;

	//进度

	public FOffense offense = new FOffense();

	public FDefense defense = new FDefense();

	#endregion


	/// <summary>
	/// The battle is finished once tm reaches 0, and otherwise only when both sides are dead. If
	/// either side is null, it waits for time to run out. For example, tm = 5 with offense
	/// characters at 0 and all run troops dead, against a defense of walls only, returns true.
	/// </summary>
	public bool isFinish()
	{
		if (tm <= 0)
		{
			return true;
		}
		if (offense == null || defense == null)
		{
			return false;
		}	

		if (offense.isLived())
		{
			return false;
		}	
		if (defense.isLived())
		{
			return false;
		}	
		return true;

	}	

	/// <summary>
	/// end sets this flag so that end and notifyBattleEnd act only once. begain and playBack clear
	/// it.
	/// </summary>
	private bool isEndBattle = false;
	private long begainTime;
	public float playSpeed = 1f;
	public StAttackReport fData;
	private SFUnion union; //联盟城堡
	private int indexDeploy = 0;

	void Start()
	{
		
	}

	private void begain()
	{
		begain(100, StorageStruct.my);
	}

	/// <summary>
	/// characters sets how many troops may still be deployed. While it is above 0, the offense
	/// counts as alive.
	/// </summary>
	public void begain(int characters, StUser dfUser)
	{
		isEndBattle = false;
		FData.init();
		GLVar.currMode = GLVar.Mode.fight;

		SCfg.self.background.onClickCallback = OnClickBackground;

		offense.characters = characters;		

	
		begainTime = System.DateTime.Now.ToFileTime();
		
	}

	public void OnClickBuilding(SFUnit b)
	{
		if (b == null)
		{
			return;
		}
		OnClickBackground(b.transform.position);
	}

	/// <summary>
	/// The argument must be a boxed RaycastHit, or the cast throws.
	/// </summary>
	void OnClickBackground(object obj)
    {
		RaycastHit hit = (RaycastHit)obj;
        OnClickBackground(hit.point);
    }

    /// <summary>
    /// Deploys the attack panel's chosen cell at pos. Nothing happens unless the panel is active
    /// and a cell is chosen.
    /// </summary>
    void OnClickBackground(Vector3 pos)
    {
        if (!UIPAttackTarget.self.isActive)
        {
            return;
        }

        CellAttArmy cell = UIPAttackTarget.self.getChooseArmy();
        if (cell == null)
        {
            return;
        }

        // vwType 2 is the clan troop cell. It is refused on an invalid spot or when
        // attLoot.isUsedClan is set, and its spot is stored before the union spawns.
        if (cell.vwType == 2)
        {
            if (!allowDeploy(pos))
            {
                string message = data.DTexts.getStrByTid("TID_INVALID_PLACEMENT");
                SCfg.self.hudtxt.Add(message, Color.red);
                return;
            }
            if (StorageStruct.attLoot.isUsedClan)
            {
                return;
            }           
            StorageStruct.attLoot.clanX = pos.x;
            StorageStruct.attLoot.clanY = pos.z;
            UIPAttackTarget.self.reduceChooseArmyNum();

            union = Utl.cloneRes("characters/Union").GetComponent<SFUnion>();
            union.init(pos, StorageStruct.attLoot.clanIcon, StorageStruct.attLoot.clanArmys);
        }
        else if (cell.vwType == 1)
        {
            StAttackArmy field = cell.uade.StAttA;
			if(field==null||field.num<=0)
			{
				return;
			}
            // Spells skip the allowDeploy check and record the spell's own x-z position.
            if (field.dataType == UIDataUtil.DataType.Magic)
            {
                FMagic spell = Utl.cloneRes("fight/magic").GetComponent<FMagic>();
                spell.init(field.ds);
                spell.play(pos);
                field.x = spell.transform.position.x;
                field.y = spell.transform.position.z;
                UIPAttackTarget.self.reduceChooseArmyNum();
            }
            else if (field.dataType == UIDataUtil.DataType.Army)
            {				
                // Troops are jittered by NextInt(-100, 100) / 50 on x and z, so 73 gives 1.46.
                // field records the jittered spot.
                if (allowDeploy(pos))
                {
                    offense.characters--;                
                    float moveX = NumEx.NextInt(-100, 100) / 50f;
                    float moveZ = NumEx.NextInt(-100, 100) / 50f;
          
                    pos += new Vector3(moveX, 0, moveZ);
                    field.x = pos.x;
                    field.y = pos.z;
                    UIPAttackTarget.self.reduceChooseArmyNum();
                    SFCharacter character = FPublic.deployCharacter(field.dc.Name, field.lvl, pos, offense, null, -1);
                    character.setRandom(field.lazyTimeMs);
                    if (offense != null)
                    {
                        offense.runCharacters.Add(character);
                    }
                    FPublic.playSound(character.mAttr.data.DeployEffect);
                    FPublic.someOneJoin(character);
                }
                else
                {
                    string message = data.DTexts.getStrByTid("TID_INVALID_PLACEMENT");
                    SCfg.self.hudtxt.Add(message, Color.red);
                }
            }
        }
    }

	/// <summary>
	/// Converts the world pos to local coordinates through the shared emptyObj, then asks STown
	/// whether that local x-y spot accepts a unit.
	/// </summary>
	private bool allowDeploy(Vector3 pos)
	{
		SCfg.self.emptyObj.transform.position = pos;
		return STown.putDown(SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
	}

    /// <summary>
    /// The unit leaves its side's list before isLived is checked, so the last living unit's death
    /// reads as that side's end. Exceptions are logged and not thrown to the caller.
    /// </summary>
    public void someOneDead(SFUnit unit)
    {
        try
        {
            if (offense == null || defense == null)
                return;
            // Dead attackers leave a tombstone and go straight back to CharacterPool.
            if (unit.isOffense)
            {
				STown.putDownTombStone(unit.transform.localPosition.x, unit.transform.localPosition.y);
				Vector2 v2 = STown.getByMapXy2(unit.transform.localPosition.x, unit.transform.localPosition.y);
                offense.runCharacters.Remove(unit);
                returnUnit(unit);
            }
            else if (unit.isDefense)
            {
                if (unit.isCharacter)
                {
                    defense.characters.Remove(unit);
                }
                else if (unit.isBuilding)
                {
                    defense.buildings.Remove(unit);
                }
                else if (unit.isTrap)
                {
                    defense.traps.Remove(unit);
                }
                else if (unit.isObstacle)
                {
                    defense.obstacles.Remove(unit);
                }
                else if (unit.isSpell)
                {
                    defense.spells.Remove(unit);
                }
                // The A* graphs are rebuilt in a 150-unit cube around the removed defender, so
                // paths can cross its spot. This is skipped once no buildings remain.
                if (defense.buildings.Count > 0)
                {
                    AstarPath.active.UpdateGraphs(new Bounds(unit.transform.position, new Vector3(150, 150, 150)));
                }
            }
            
            // In fight mode, the end is announced 2 seconds later through Invoke. In replay with
            // the guide active, the guide advances instead. While both sides live, the death is
            // passed on to FPublic.
            if (!defense.isLived() || !offense.isLived())
            {
                if (GLVar.currMode == GLVar.Mode.fight)
                {
                    Invoke("notifyBattleEnd", 2);
                }
                if (GLVar.currMode == GLVar.Mode.playBack && UIPGuide.self.isGuide())
                {
                    UIPGuide.self.nextClick();
                }
            }
            else
            {
                FPublic.someOneDead(unit);
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
        }


    }

	/// <summary>
	/// This is called by name through Invoke, and it does nothing once end has run.
	/// </summary>
	private void notifyBattleEnd()
	{
		if (isEndBattle)
		{
			return;
		}	
		UIPAttackTarget.self.attackEnd();
	}
	private void returnUnit(object obj)
	{
		CharacterPool.returnObj((SFCharacter)obj);
		
	}

	/// <summary>
	/// Pending replay deploy timers are cancelled so no unit lands in an emptied battle.
	/// </summary>
	public void end()
	{
		if (isEndBattle)
		{
			return;
		}
		isEndBattle = true;
		if (GLVar.currMode == GLVar.Mode.playBack)
		{
			CancelInvoke("doPlayBackDeploy");
		}
		clean();
		
	}
	/// <summary>
	/// Buildings, decos, traps, obstacles and spells are only dropped from their lists. Characters
	/// on both sides are released, cleaned, pooled and deactivated. The union is destroyed rather
	/// than pooled.
	/// </summary>
	public void clean()
	{

		defense.buildings.Clear();
		foreach (SFUnit unit in defense.characters)
		{
			((SFCharacter)unit).releasPathManger();
			unit.clean();

			CharacterPool.returnObj((SFCharacter)unit);
			unit.gameObject.SetActive(false);
		}

		defense.characters.Clear();
		defense.decos.Clear();
		defense.traps.Clear();
		defense.obstacles.Clear();
		defense.spells.Clear();
		attackersCount.Clear();

		foreach (SFUnit unit in offense.runCharacters)
		{
			((SFCharacter)unit).releasPathManger();
			unit.clean();
			CharacterPool.returnObj((SFCharacter)unit);
			unit.gameObject.SetActive(false);

		}
		offense.runCharacters.Clear();
		offense.usedSpells.Clear();
		
		if (union != null)
		{
			union.clean();
			NGUITools.Destroy(union.gameObject);
			union = null;
		}

	}


	#region 回放战斗


	public void playBack(StAttackReport fd)
	{		
		this.fData = fd;
		isEndBattle = false;
		FData.init();	
	
		indexDeploy = 0;

		GLVar.currMode = GLVar.Mode.playBack;
		
		SCfg.self.background.onClickCallback = null;
		playBackDeploy();

	}
	
	private void endPlayBack()
	{
		end();
	}

	
	/// <summary>
	/// Schedules the current entry after its lazyTimeMs, so 1500 becomes 1.5 s. Each delay counts
	/// from the previous deploy, because each deploy schedules the next one. Scheduling stops after
	/// the last entry.
	/// </summary>
	private void playBackDeploy()
	{
		if (fData.attackPoints.Count <= indexDeploy)
		{
			return;
		}
		StAttackArmy field = (StAttackArmy)fData.attackPoints[indexDeploy];
		
		Invoke("doPlayBackDeploy", field.lazyTimeMs / 1000f);
	}
	
	private void doPlayBackDeploy()
	{		
		if (fData.attackPoints.Count <= indexDeploy)
		{			
			return;
		}
		StAttackArmy field = (StAttackArmy) fData.attackPoints[indexDeploy];
		
		if (field.dataType == UIDataUtil.DataType.Magic)
		{
			FMagic spell = Utl.cloneRes("fight/magic").GetComponent<FMagic>();
			spell.init(field.gid, field.lvl);

			spell.play(new Vector3 (field.x, 0,field.y));
		}
		else if (field.dataType == UIDataUtil.DataType.Army)
		{

			deployCharacter(field.dc.Name, field.lvl, new Vector3(field.x, 0, field.y),
                            offense, null, -1);
		}
		else if (field.dataType == UIDataUtil.DataType.UnionTroop)
		{
			union = Utl.cloneRes("characters/Union").GetComponent<SFUnion>();
			union.init(new Vector3(field.x, 0, field.y), field.gid, fData.clanCharacters);
		}
		
		// Entries of other data types are skipped but still advance the index.
		indexDeploy++;
		playBackDeploy();
	}
	
	
	#endregion



    /// <summary>
    /// Files the new character under offense when off is given, and under defense otherwise. Only
    /// offensive units trigger someOneJoin.
    /// </summary>
    public void deployCharacter(string name, int lvl, Vector3 v3,
                              FOffense off, FDefense def, int unionID)
    {
        SFCharacter character = FPublic.deployCharacter(name, lvl, v3, off, def, unionID);

        if (off != null)
        {
            if (offense != null)
            {
                offense.runCharacters.Add(character);
            }
        }
        else
        {
            defense.characters.Add(character);
        }
        FPublic.playSound(character.mAttr.data.DeployEffect);
        if (off != null)
        {
            FPublic.someOneJoin(character);
        }
    }

}
