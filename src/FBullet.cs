/*
 * Flies one pooled projectile sprite from a source unit to a target unit, then hides it and hands
 * it back through a callback. fire() picks the sprite, start angle and animation flags for the
 * projectile type, then schedules fireNow() after the delay. fireNow() fixes the start point and
 * turns on flight. Each Update() then re-reads the target position, advances a progress value,
 * moves the bullet along a curve with an optional height arc, and lets doLateUpdate() handle
 * frames, scale and facing. At progress 0.9, or when the target is gone, finish() deactivates the
 * object, reparents it to the battle and calls the callback.
 */
using UnityEngine;
using System;


public class FBullet : MonoBehaviour {

	public enum Type{
		arrow,
		Cannonball,
		CannonballSmall,
		stone,
		stoneAdvanced,
		fireball,
		wizard_projectile,
		HealerEnergy,
		ightning,
		WizardBlast,
		Firework,
		RapidfireArrow,
		knife
	}

	public UISprite spriteBody;

	/// <summary>
	/// Maps progress `time` to the fraction of the start-to-target distance covered, and also sets
	/// the fireball's growth.
	/// </summary>
	public AnimationCurve speedCurve;
	public AnimationCurve heightCurve;
	/// <summary>
	/// Both height curves are multiplied by 20 and added to y. The flat-shot types use heightCurve,
	/// while stone, stoneAdvanced and Firework use this one.
	/// </summary>
	public AnimationCurve heightCurve_parabolic;

	public AudioClip hurtAudioClip;

	public Vector2 fromOffset = Vector2.zero;
	public Vector2 toOffset = Vector2.zero;
	public float speed = 1;
	/// <summary>
	/// Frame prefix; doLateUpdate appends a frame number, so stoneAdvanced cycles through prefix+1
	/// to prefix+4.
	/// </summary>
	private string spriteName = string.Empty;
	Vector3 mDistance;
	Vector3 mFromPos;
	Vector3 toPos = Vector3.zero;
	/// <summary>
	/// Flight progress from 0; the hit happens once it reaches 0.9.
	/// </summary>
	float time;

	public Type type;
	[HideInInspector]
	SFUnit fromUnit;
	[HideInInspector]
	public SFUnit toUnit;
	
	/// <summary>
	/// Set by fireNow; Update does nothing until it is true and clears it at the hit.
	/// </summary>
	public bool isFirNow;
	bool isFireBomb;
	CallbackWithParam finishCallback;
	bool isRotation;
	bool isSpread;
	int spriteCount;
	int oldSpriteNum;
	/// <summary>
	/// Current ightning frame, cycled 1 to 8 once per frame.
	/// </summary>
	int index;
	long nextUpdateTime;
	long nowTime;


	/// <summary>
	/// Effective speed used by the progress step, for example speed 1 gives 0.5.
	/// </summary>
	public float mSpeed{
		get{return speed * 0.5f;}
	}


	/// <summary>
	/// Types with no case in the switch, such as knife, keep whatever sprite, flags and frame
	/// settings the object already had.
	/// </summary>
	public void fire(Type type, SFUnit fFrom, SFUnit fTo, float delayTime, bool isFireBomb,  CallbackWithParam callback, Vector2 fromOffset, Vector2 toOffset , float speed = 1) {
		this.nextUpdateTime = 0;
		this.oldSpriteNum = 0;

		this.fromOffset = fromOffset;
		this.toOffset=toOffset;
		this.type = type;
		this.fromUnit = fFrom;
		this.toUnit = fTo;
		this.toPos = toUnit.transform.localPosition;

		this.isFireBomb = isFireBomb;
		finishCallback = callback;
		this.speed = speed;

		time = 0;
		switch(type) {
			case Type.arrow:
				Utl.setSpriteFit(spriteBody, "scenes_jian");
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, 90);
				isSpread = false;
				isRotation = true;
				break;
			case Type.Cannonball:
			 	Utl.setSpriteFit(spriteBody, "scenes_bomp_trap_lvl1_setup");
				isSpread = false;
				isRotation = false;
				break;
			case Type.CannonballSmall:
				Utl.setSpriteFit(spriteBody, "scenes_bomp_trap_lvl1_setup");
				spriteBody.transform.localScale = spriteBody.transform.localScale*1.1f;
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, 0);
				isSpread = false;
				isRotation = false;
				break;
			case Type.stone:
				Utl.setSpriteFit(spriteBody, "scenes_stone");
				isSpread = false;
				isRotation = false;
				break;
			case Type.stoneAdvanced:
				Utl.setSpriteFit(spriteBody, "huoshi_toushiji_huoshi_1");
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, -90);
				spriteName = "huoshi_toushiji_huoshi_";
				spriteCount = 4;
				isRotation = true;
				isSpread = true;
				break;
			case Type.fireball:
				Utl.setSpriteFit(spriteBody, "scenes_fireBall");
				spriteBody.transform.localScale = spriteBody.transform.localScale*0.01f;
				isSpread = false;
				isRotation = false;
				break;
			case Type.wizard_projectile:
				Utl.setSpriteFit(spriteBody, "Wizard_attack_Wizard_attack1");
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, -90);
				spriteName = "Wizard_attack_Wizard_attack";
				spriteCount = 6;
				isRotation = true;
				isSpread = true;
				break;
			case Type.HealerEnergy:
				Utl.setSpriteFit(spriteBody, "healer_attack_healer_attack1");
				spriteName = "healer_attack_healer_attack";
				spriteCount = 6;
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, -90);
				isRotation = true;
				isSpread = true;
				break;
			case Type.ightning:
				index = 1;
				Utl.setSpriteFit(spriteBody, "Tesla_spark_Tesla_spark_1");
				spriteName = "Tesla_spark_Tesla_spark_";
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, 0);
				spriteBody.pivot = UIWidget.Pivot.Top;
				isRotation = true;
				isSpread = false;
				break;
			case Type.WizardBlast:
				Utl.setSpriteFit(spriteBody, "WizardBlast_Wizard_Tower_lightFlash_1");
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, -90);
				spriteName = "WizardBlast_Wizard_Tower_lightFlash_";
				spriteCount = 6;
				isRotation = true;
				isSpread = true;
				break;
			case Type.Firework:
				Utl.setSpriteFit(spriteBody, "scenes_Firework");
				spriteBody.transform.localScale = spriteBody.transform.localScale*0.8f;
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, -90);
				isRotation = true;
				isSpread = false;
				break;
			case Type.RapidfireArrow:
				Utl.setSpriteFit(spriteBody, "scenes_RapidfireArrow");
				spriteBody.transform.localEulerAngles = new Vector3(0, 0, -90);
				isRotation = true;
				isSpread = false;
				break;
		}
		// Starting from the source's current position after the delay means a unit that moved
		// during the delay still fires from where it stands.
		this.Invoke("fireNow", delayTime);
	}

	/// <summary>
	/// If the source unit is gone, this returns before isFirNow is set, so the bullet never moves
	/// and the callback never fires.
	/// </summary>
	void fireNow() {
		try
		{
			if(fromUnit == null)
			{
				return;
			}
			
			// mFromPos stays fixed for the whole flight, while the end point follows the target.
			transform.localPosition = fromUnit.transform.localPosition+new Vector3(fromOffset.x, fromOffset.y, 0);
			this.mFromPos = fromUnit.transform.localPosition+new Vector3(fromOffset.x, fromOffset.y, 0);
			this.isFirNow = true;
			// Calling Update at once places the bullet on its first step without waiting a frame.
			Update();
		}
		catch(Exception e)
		{
			Debug.LogError(e.ToString());
			TaklingData.self.OnError(e.ToString());
		}
	}

	
	// Update is called once per frame
	void Update () {
		if(this.isFirNow) {
			// A lost target ends the flight without the hit sound.
			if (toUnit == null)
			{
				this.isFirNow = false;
				finish();
				return;
			}
			if(toUnit != null) {
				toPos = toUnit.transform.localPosition + new Vector3(toOffset.x, toOffset.y, 0);
			}
			// Recomputed every frame, so the projectile homes on a moving target.
			mDistance =  toPos - mFromPos;

			Vector3 rate = mDistance;
			rate.z = 0;
			Vector3 nextPos = Vector3.zero;
			// For a distance of 100 and speed 1, the Lerp ends are 0.05 and 0.15 and its factor is
			// near zero, so time grows by about 0.05 times playSpeed per frame. That reaches 0.9
			// in about 18 frames at playSpeed 1.
			time += Mathf.Lerp(10.0f * (1f/rate.magnitude) * mSpeed, 30.0f * (1f/rate.magnitude) * mSpeed, Time.deltaTime * mSpeed *1f / rate.sqrMagnitude) * SCfg.self.battle.playSpeed;

			nextPos = mFromPos + mDistance * speedCurve.Evaluate(time);

			switch(type) {
				case Type.arrow:
				case Type.Cannonball:
				case Type.CannonballSmall:
				case Type.fireball:
				case Type.RapidfireArrow:
					nextPos.y += heightCurve.Evaluate(time) * 20;
					break;
				case Type.stone:
				case Type.stoneAdvanced:
				case Type.Firework:
					nextPos.y += heightCurve_parabolic.Evaluate(time) * 20;
					break;
			}
			// Runs before the new position is applied, so the rotation is based on last frame's
			// position.
			doLateUpdate();
			// ightning stays at the start point and only stretches toward the target.
			if(type != Type.ightning) {
				transform.localPosition = nextPos;
			}
			
			if (time >= 0.9f) {
				isFirNow = false;
				NGUITools.PlaySound(hurtAudioClip, 0.5f);
				finish();
			}
			
			// Makes the bullet visible on its first moving frame, not during the delay.
			if(isFirNow && !this.gameObject.activeSelf) {
				NGUITools.SetActive(this.gameObject, true);
			}
		}
	}

	void finish() {
		this.gameObject.SetActive(false);
		// Moves the bullet out from under whatever parent it flew in, so it can be reused.
		this.transform.parent = SCfg.self.battle.transform;
		if(this.finishCallback != null) {
			finishCallback(this);
		}
	}

	void doLateUpdate() {
		if(isFirNow) {
			if(isSpread) {
				// For example, time 0.25 gives frame 3. Past spriteCount the last frame is held,
				// and a frame is only set again when the number changes.
				int curTextureNum = (int)(time * 10) + 1;
				if(curTextureNum <= spriteCount) {
					if(curTextureNum != oldSpriteNum) {
						Utl.setSpriteFit(spriteBody, spriteName + curTextureNum.ToString());
						oldSpriteNum = curTextureNum;
					}
				}
			}

			if(type == Type.fireball) {
				Vector3 _newSize = Vector3.one;
				_newSize.x = spriteBody.sprite.outer.width;
				_newSize.y = spriteBody.sprite.outer.height;

				// The size grows from the sprite's own pixel size by the speed-curve fraction,
				// capped at full size.
				float area = speedCurve.Evaluate(time);
				area = area > 1 ? 1 : area;
				spriteBody.transform.localScale = _newSize * area;
			}

			if(isRotation && toUnit != null && toUnit.isDead == false) { 
				Vector2 A = new Vector2(transform.localPosition.x, transform.localPosition.y);
				Vector2 B = new Vector2(toUnit.transform.localPosition.x, toUnit.transform.localPosition.y) + toOffset;
				// Faces the bullet toward the offset target point; a dead target freezes the last
				// angle.
				float rotateZ = 180 - Utl.calculateAngle(A, B);
				transform.localEulerAngles = new Vector3(0, 0, rotateZ);
			}

			if(type == Type.ightning) {
				index ++;
				index = index > 8 ? 1 : index;
				spriteBody.spriteName = spriteName + index;
				Vector3 scale = spriteBody.transform.localScale;
				// With the pivot at Top, stretching y to the start-to-target distance makes the
				// spark reach from the source to the target.
				scale.y = Vector2.Distance(this.mFromPos, toUnit.transform.localPosition);
				spriteBody.transform.localScale = scale;
			}
			

		}
	}
}
