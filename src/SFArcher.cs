/*
 * Archer unit that loads level data for the name Archer and keeps its current target while that
 * target is alive and not a wall. It attacks with an arrow projectile through the shared character
 * helpers, to which most lifecycle hooks delegate directly.
 */
using UnityEngine;
using Business;

public class SFArcher : SFCharacter {

	SFCharacter super;

	public SFArcher() : base() {

	}

	public void Start()
	{
		// super is this same object typed as SFCharacter, so the call below runs SFCharacter's
		// Start rather than recursing into this one.
		super = this;
		super.Start();
	}

    public override void init(int lev, FOffense offense, FDefense defense) 
	{
        SubCharacter att = new SubCharacter ();
        att.data = data.DCharacters.getByNameAndLvl ("Archer", lev);
        att.pbFilePath = "characters/Archer/role.pb"; 
        mAttr = att;
        _init (lev, offense, defense);
	}
	
	public override void doSearchTargert() {
		if (_target != null && !_target.isDead && !_target.isWall) {
			return;
		}
		_doSearchTargert();
	}

	public void _doSearchTargert() {
		_doSearchTargert(false);
	}
	
	public override void onGetPathPoints(GameObject target, Vector3[] points) {
		_onGetPathPoints(target, points);
	}
	
	public override void finishPathFinding() {
		_finishPathFinding();
	}

	public override void doAttack() {
		if (isDead) {
			return;
		}
		// Without a live target it has reached, drop the target and search again instead of
		// attacking.
		if (target == null || target.isDead || !isArriveTarget) {
			target = null;
			doSearchTargert();
			return;
		}
		role.resetAttackType();
		_doAttack(FBullet.Type.arrow, 4);
	}

	public override void onDead() 
	{
		_onDead(true);
	}

	public override void onHurt(int hurt, bool isSpell = false) {
		_onHurt(hurt);
	}
	
	public override void onNear() {
		_onNear();
	}
	
	public override void onSight() {
		_onSight();
	}
	
	public override void onTick() {
		_onTick();
	}
	
	public override void onBeTarget(SFUnit unit) {
		_onBeTarget(unit);
	}
	
	public override Vector3 getTargetArrivePoint(SFUnit target) {
		return _getTargetArrivePoint(target);
	}
	
	public override void onRelieve() {
		_onRelieve();
	}	
}
