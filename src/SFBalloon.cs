/*
 * Balloon unit that skips path search. It waits waitTime, takes the nearest unit from
 * FPublic.getNearestUnit and moves straight to it with reposition. On attack it drops a Cannonball
 * bullet borrowed from SCfg.self.bulletPool.
 */
using UnityEngine;
using Business;

public class SFBalloon : SFCharacter {

	public SFBalloon() : base() {
	}

    public override void init(int lev, FOffense offense, FDefense defense) 
	{
        SubCharacter att = new SubCharacter ();
        att.data = data.DCharacters.getByNameAndLvl ("Balloon", lev);
        att.pbFilePath = "characters/Balloon/role.pb"; 
        mAttr = att;
        _init (lev, offense, defense);
	}

    public override void doSearchTargert() {
		// Invoke calls by name, so the delayed search relies on the public parameterless
		// _doSearchTargert below.
		Invoke("_doSearchTargert", waitTime);
	}
	
	public void _doSearchTargert() {
		if (_target != null && !_target.isDead && !_target.isWall) {
			return;
		}
		tempTarget = null;
		state = ESprite.State.PATH_FINDING;
		m_NearestUnit = FPublic.getNearestUnit(this);
		if (m_NearestUnit != null) {
			tempTarget = m_NearestUnit.gameObject;
			// No path search runs: finishPathFinding is called directly with the nearest unit as
			// tempTarget.
			finishPathFinding();
		}
		else {
			// With no unit left to attack, the balloon goes idle.
			state = ESprite.State.IDLE;
		}
	}
	
	public override void onGetPathPoints(GameObject target, Vector3[] points) {
		_onGetPathPoints(target, points);
	}
	
	public override void finishPathFinding() {
		if (tempTarget != null) {
			state = ESprite.State.ATTACK;
			if (target != null) {
				// The old target is released before the new one is assigned.
				target.onRelieve();
			}
			target = tempTarget.GetComponent<SFUnit>();
			Vector3 arrivePoint = getTargetArrivePoint(target);
			UpdateRun(arrivePoint);
			reposition.repositionNow(arrivePoint, speed, arriveDistance, new CallbackWithParam(onMoveToTarget), new CallbackWithParam(finishMoveToTarget), true, null);
		}
	}
	
	private void onMoveToTarget(object obj) {
		setDepth();
	}
	
	private void finishMoveToTarget(object obj) {
		reposition.isMoveNow = false;
		setDepth();
		// Reaching the arrive point ends the move and hands control to OnArriveTarget.
		OnArriveTarget(null);
	}
	
	public override void doAttack() {
		if (isDead) {
			return;
		}
		if (target == null || target.isDead || !isArriveTarget) {
			target = null;
			doSearchTargert();
			return;
		}
		FBullet b = SCfg.self.bulletPool.borrowObject();
		// Each shot starts from the role's local position with an offset drawn from
		// NumEx.NextInt(-10, 10) on both axes.
		float ox = Toolkit.NumEx.NextInt(-10, 10);
		float oy = Toolkit.NumEx.NextInt(-10, 10);
		Vector3 v = role.transform.localPosition;
		b.fire(FBullet.Type.Cannonball, this, _target, 0, false, new CallbackWithParam(onFinishAttack), v, new Vector2(ox, oy), 0.5f);
		
		FPublic.playSound(mAttr.data.AttackEffect);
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
