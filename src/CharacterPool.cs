/*
 * Static set of per-kind object pools for battle characters and their death effects. borrowObj
 * maps a kind name to its pool and returns the object untyped. returnObj routes a character back
 * by calling its own is-kind checks, so both methods must be changed together when a kind is
 * added. FBattle returns characters here when they die or when a battle is cleaned.
 */
using UnityEngine;
using System.Collections.Generic;


public class CharacterPool
{
	static Dictionary<string, int> ce;
	static ArcherPool archerPool =new ArcherPool();
	static BalloonPool balloonPool = new BalloonPool();
	static BarbarianPool barbarianPool = new BarbarianPool();
	static DragonPool dragonPool = new DragonPool();
	static GiantPool giantPool = new GiantPool();
	static GoblinPool goblinPool = new GoblinPool();
	static HealerPool healerPool = new HealerPool();
	static PekkaPool pekkaPool = new PekkaPool();
	static WallBreakerPool wallBreakerPool = new WallBreakerPool();
	static WizardPool wizardPool = new WizardPool();
	static DiePool diePool=new DiePool();


	/// <summary>
	/// Names must match exactly, including case, so "Pekka" returns null. Callers cast the result
	/// to the kind they asked for.
	/// </summary>
	public static object borrowObj(string name)
	{

		object obj = null;
		switch (name)
		{
			case "Archer":
				obj=archerPool.borrowObject();
				break;
			case "Balloon":
				obj = balloonPool.borrowObject();
				break;
			case "Barbarian":
				obj = barbarianPool.borrowObject();
				break;
			case "Dragon":
					obj=dragonPool.borrowObject();
				break;
			case "Giant":
					obj = giantPool.borrowObject();				
				break;
			case "Goblin":
				obj = goblinPool.borrowObject();				
				break;
			case "Healer":
					obj = healerPool.borrowObject();				
				break;
			case "PEKKA":
					obj=pekkaPool.borrowObject();				
				break;
			case "WallBreaker":
				obj=wallBreakerPool.borrowObject();				
				break;
			case "Wizard":
				obj=wizardPool.borrowObject();				
				break;
			default:
				obj = null;
				break;

		}
		return obj;
	}



	public static void returnObj(SFCharacter obj)
	{
		// The path manager is released before the object goes back to a pool. An object that
		// passes no is-kind check is not returned to any pool.
		obj.releasPathManger();
		if (obj.isArcher())
		{
			archerPool.returnObject((SFArcher)obj);
		}
		else if (obj.isBalloon())
		{
			balloonPool.returnObject((SFBalloon)obj);
		}
		else if (obj.isBarbarian())
		{
			barbarianPool.returnObject((SFBarbarian)obj);
		}
		else if (obj.isDragon())
		{
			dragonPool.returnObject((SFDragon)obj);
		}
		else if (obj.isGiant())
		{
			giantPool.returnObject((SFGiant)obj);
		}
		else if (obj.isGoblin())
		{
			goblinPool.returnObject((SFGoblin)obj);
		}
		else if (obj.isHealer())
		{
			healerPool.returnObject((SFHealer)obj);
		}
		else if (obj.isPekka())
		{
			pekkaPool.returnObject((SFPekka)obj);
		}
		else if (obj.isWallBreaker())
		{
			wallBreakerPool.returnObject((SFWallBreaker)obj);
		}
		else if (obj.isWizard())
		{
			wizardPool.returnObject((SFWizard)obj);
		}
	}



	/// <summary>
	/// Death effects use their own pool, separate from the character kinds.
	/// </summary>
	public static SFCharacterDie borrowDie()
	{
		return (SFCharacterDie)diePool.borrowObject();
	}


	public static void returnObj(SFCharacterDie die)
	{
		diePool.returnObject(die);
	}
}
