/*
 * Plays one deployed spell at a point in the town and applies its effect in repeated hits. init()
 * loads spell data and parents the object to the town. play() positions it and drops a bottle
 * effect chosen by the spell's GID. When the bottle finishes, finishDropBottle1() starts a range
 * ring and a hit loop. Each hit method re-invokes itself every TimeBetweenHitsMS until
 * numberOfHits runs out, then destroys the effects and this object.
 */
using UnityEngine;
using System.Collections;

public class FMagic : MonoBehaviour {
	Database.Spell mAttr;
	/// <summary>
	/// Hits still to apply; counted down by the hit loops.
	/// </summary>
	int numberOfHits;
	Vector2 targetPos = Vector2.zero;
	/// <summary>
	/// Passed to the radius query for lightning and healing; haste and jump always query with
	/// false.
	/// </summary>
	bool targetIsDeffense;

	GameObject effect1;
	GameObject effect2;

	public void init(Database.Spell sp)
	{
		mAttr = sp;
		transform.parent = STown.self.transform;
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
	}

	public void init(int gid,int lev)
	{
		init(data.DSpells.getByGidAndLvl(gid, lev));
	}

	public void play(Vector3 pos)
	{
		// The world position is lifted 20 up before targetPos is captured in local space, so hits
		// are centred on that raised point.
		transform.position = pos+Vector3.up*20;
		FPublic.playSound(mAttr.DeployEffect);

		numberOfHits = mAttr.NumberOfHits;
		targetPos = transform.localPosition;

		switch(mAttr.GID)
		{
		case 1:
		{
			targetIsDeffense = true;
			dropBottle1("fight/LighningStorm_bottleDrop");
		}
		break;

		case 2:
		{
			targetIsDeffense = false;
			dropBottle1("fight/HealingWave_bottleDrop");
		}
		break;

		case 3:
		{
			// GID 3 leaves targetIsDeffense unchanged, which doMagicHit2 does not read.
			dropBottle1("fight/HealingWave_bottleDrop");
		}
		break;

		case 4:
		{
			dropBottle1("fight/Jump_bottleDrop");
		}
		break;

		default:
			break;
		}



	}

	void dropBottle1(string rp)
	{
		GameObject g = Utl.cloneRes(rp);

		g.transform.parent = transform;
		g.transform.localPosition = Vector3.zero;
		g.transform.localEulerAngles = Vector3.zero;
		g.transform.localScale = Vector3.one;

		EffectBase ef = g.GetComponent<EffectBase>();

		// The effect calls finishDropBottle1 back with itself when done.
		ef.initAndPlay(finishDropBottle1);
	}

	void finishDropBottle1(object obj)
	{
		NGUITools.Destroy((obj as EffectBase).gameObject);
		
		if(mAttr.GID == 1)
		{
			// The first hit lands as soon as the bottle lands; the rest follow at the hit
			// interval.
			doMagicHit1();
			effect1 = Utl.cloneRes("fight/LighningStorm_rangeRing");
			effect1.transform.parent = transform;
			effect1.transform.localPosition = Vector3.zero;
			effect1.transform.localEulerAngles = Vector3.zero;
			effect1.transform.localScale = Vector3.one;
			
			effect2 = Utl.cloneRes("fight/LighningStorm_area_effect");
			effect2.transform.parent = transform;
			effect2.transform.localPosition = Vector3.zero;
			effect2.transform.localEulerAngles = Vector3.zero;
			effect2.transform.localScale = Vector3.one;

			EffectBase ef = effect2.GetComponent<EffectBase>();
			
			ef.initAndPlay(finisPlayLighningStorm_earea);
		}
		else if(mAttr.GID == 2)
		{
			doMagicHit1();
			effect1 = Utl.cloneRes("fight/HealingWave_rangeRing");
			effect1.transform.parent = transform;
			effect1.transform.localPosition = Vector3.zero;
			effect1.transform.localEulerAngles = Vector3.zero;
			effect1.transform.localScale = Vector3.one;
		}
		else if(mAttr.GID == 3)
		{
			doMagicHit2();
			effect1 = Utl.cloneRes("fight/Haste_rangeRing");
			effect1.transform.parent = transform;
			effect1.transform.localPosition = Vector3.zero;
			effect1.transform.localEulerAngles = Vector3.zero;
			effect1.transform.localScale = Vector3.one;
		}
		else if(mAttr.GID == 4)
		{
			doMagicHit3();

			effect1 = Utl.cloneRes("fight/Jump_rangeRing");
			effect1.transform.parent = transform;
			effect1.transform.localPosition = Vector3.zero;
			effect1.transform.localEulerAngles = Vector3.zero;
			effect1.transform.localScale = Vector3.one;
		}
	}

	void finisPlayLighningStorm_earea(object obj)
	{
		SScreenShakes.play(null);
		// The radius is converted from spell units by GLVar.ratioOfDis, and the random offset is
		// divided by 1.5. For example, RandomRadius 30 and ratio 3 give r = 10 and an offset of
		// about ±6.7 on each axis.
		int r = (int)(mAttr.RandomRadius / GLVar.ratioOfDis);
		float rX = Toolkit.NumEx.NextInt(-r,r);
		float rY = Toolkit.NumEx.NextInt(-r,r);

		Vector3 vec = new Vector3(rX/1.5f, rY/1.5f, 0);

		(obj as EffectBase).transform.localPosition = vec;
		effect1.transform.localPosition = vec;
	}

	void doMagicHit1()
	{
		if(numberOfHits <= 0)
		{
			if(effect1 != null)
			{
				NGUITools.Destroy(effect1);
				effect1 = null;
			}

			if(effect2 != null)
			{
				NGUITools.Destroy(effect2);
				effect2 = null;
			}

			NGUITools.Destroy(gameObject);
			return;
		}
		// NumberOfHits 3 gives hits at 0, T and 2T; the fourth call cleans up.
		numberOfHits--;
		
		// Every unit in range takes mAttr.Damage on each hit.
		ArrayList list = FPublic.getUnitsInRadius(targetPos, mAttr.RandomRadius/GLVar.ratioOfDis, targetIsDeffense);
		foreach(SFUnit unit in list)
		{
			unit.onHurt(mAttr.Damage, true);
		}
		
		Invoke("doMagicHit1", mAttr.TimeBetweenHitsMS / 1000f);
	}

	void doMagicHit2()
	{
		if(numberOfHits <= 0)
		{
			if(effect1 != null)
			{
				NGUITools.Destroy(effect1);
				effect1 = null;
			}
			NGUITools.Destroy(gameObject);
			return;
		}
		numberOfHits--;
		
		// Units returned for false are cast to SFCharacter, so that query must yield only
		// characters.
		ArrayList list = FPublic.getUnitsInRadius(targetPos, mAttr.RandomRadius/GLVar.ratioOfDis, false);
		foreach(SFUnit unit in list)
		{
			((SFCharacter)unit).setBoost(mAttr.DamageBoostPercent, mAttr.SpeedBoost, mAttr.BoostTimeMS);
		}
		
		Invoke("doMagicHit2", mAttr.TimeBetweenHitsMS / 1000f);
	}

	void doMagicHit3()
	{
		if(numberOfHits <= 0)
		{
			if(effect1 != null)
			{
				NGUITools.Destroy(effect1);
				effect1 = null;
			}
			NGUITools.Destroy(gameObject);
			return;
		}
		numberOfHits--;
		
		ArrayList list = FPublic.getUnitsInRadius(targetPos, mAttr.RandomRadius/GLVar.ratioOfDis, false);
		foreach(SFUnit unit in list)
		{
			// Units that have reached a non-wall target are left alone; the rest get the jump
			// boost.
			if(unit.target != null && unit.target.isWall == false && ((SFCharacter)unit).isArriveTarget)
			{
				continue;
			}
			((SFCharacter)unit).jumpMagic(mAttr.JumpBoostMS);
		}
		
		Invoke("doMagicHit3", mAttr.TimeBetweenHitsMS / 1000f);
	}
}
