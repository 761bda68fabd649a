/*
 * Plain records. One holds a fight's start time, length, target user and deploy list. The other
 * holds one deploy's kind, id, level, spot and time from start.
 */
using UnityEngine;
using System.Collections;
using Toolkit;

public class FightData 
{
	public long begainTime;
	public long fightLongMS;

	public StUser targetUser;
	public ArrayList deployInfor = new ArrayList();
}



public class EachDeploy
{
	public bool isSpell;
	public int gid;
	public string name;
	public int lev;
	public float x,y;
	public long deployTimeFromBegain;
	
}
