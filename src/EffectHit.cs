/*
 * Hit feedback on an attacker's target. play skips a missing or dead attacker or target and caps
 * effects per target through hurtEfficIndex. Projectile types that have their own effect class
 * play it 1 unit above the target and return. All other types borrow a pooled EffectHit, which
 * counts against the target until finishPlay lowers the count and pools the effect.
 */
using UnityEngine;
using Toolkit;


public class EffectHit : EffectBase


{   
	static EffectHitPool effectHitPool=new EffectHitPool();
	private SFUnit attacker;
	public UISprite sprite;
	public TweenAlpha tweenAplha;
	public static void play(SFUnit Attacker, Vector3 pos,FBullet.Type type = FBullet.Type.knife)
	{
		if(Attacker==null||Attacker.isDead||Attacker.target==null||Attacker.target.isDead)
		{
			return;
		}
		// With hurtEfficIndex at 0 or 1 a new effect may play. At 2 or more, play returns at once.
		if		(Attacker.target.hurtEfficIndex > 1)
		{
			return;
		}

		// These typed branches never raise hurtEfficIndex. Only Cannonball also shakes the screen.
		if (type == FBullet.Type.Cannonball)
		{
			EffectBalloon.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
			SScreenShakes.play(null);
			return;
		}
		else if (type == FBullet.Type.CannonballSmall)
		{
			EffectExplosion_1.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
			return;
		}
		else if (type == FBullet.Type.wizard_projectile || type == FBullet.Type.ightning || type == FBullet.Type.WizardBlast)
		{
			EffectSmoke_s3.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
			return;
		}
		else if (type == FBullet.Type.stone)
		{
			EffectSmoke_s4.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
			return;
		}
		else if (type == FBullet.Type.stoneAdvanced)
		{
			EffectZhuangji.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
			return;
		}
		else if (type == FBullet.Type.HealerEnergy)
		{
			EffectHealer_rings.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
			return;
		}
		else if (type == FBullet.Type.fireball)
		{
			EffectDragon_hit.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
			return;
		}


		EffectHit effect=effectHitPool.borrowObject();
		effect.attacker = Attacker;
        	
	    effect.gameObject.transform.parent=SCfg.self.battle.transform;
	    effect.gameObject.transform.localScale=Vector3.one;
	    effect.gameObject.transform.localEulerAngles=Vector3.zero;
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
	    effect.attacker.target.hurtEfficIndex++;
	    switch(type) {
		    // Only these arrow-like types play the Hit_1 clip with a finish callback, and their
		    // sprite is hidden.
		    case FBullet.Type.Firework:
		    case FBullet.Type.RapidfireArrow:
		    case FBullet.Type.arrow:
				effect.movieClip.enabled=true;
				effect.sprite.enabled=false;	
	            effect.gameObject.transform.localScale = Vector3.one;
		    	effect.movieClip.symbolName="Hit_1";
		      	effect.movieClip.movieClip.setSymbolName("Hit_1");           	
				effect.initAndPlay(effect.finishPlay);
			break;		
	    }
		
		// An archer's knife hit turns the arrow sprite along the attacker-to-hit direction on the
		// x-z plane. If calculateAngle returns 30, the z rotation is 180 - 30 + 90 = 240.
		if(type==FBullet.Type.knife && Attacker is SFArcher)
		{
			Vector2 Attacker2d = new Vector2(Attacker.transform.position.x, Attacker.transform.position.z);
			Vector2 Pos2d= new Vector2(pos.x, pos.z);
			float angle = 180 - Utl.calculateAngle(Attacker2d,Pos2d);
			Utl.setSpriteFit(effect.sprite,"scenes_jian");
            effect.sprite.transform.localEulerAngles = new Vector3(0, 0, angle)  + new Vector3(0, 0, 90);
          	effect.sprite.enabled = true;
		}
	    
		NGUITools.SetActive(effect.gameObject,true);
	}
	

	private void onFinishTW(UITweener tween)
	{
		finishPlay(this);
	}
	
	public void finishPlay( object obj)
	{
		// The count is lowered and floored at 0 even when obj is null, so it never goes negative.
		if(attacker!=null&&attacker.target!=null)
		{
			attacker.target.hurtEfficIndex--;
			attacker.target.hurtEfficIndex = attacker.target.hurtEfficIndex < 0?0: attacker.target.hurtEfficIndex;
		}
		if(obj!=null)
		{
			NGUITools.SetActive(((EffectHit)obj).gameObject, false);
			effectHitPool.returnObject((EffectHit)obj);
		}
	}
	
}
