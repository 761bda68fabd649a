/*
 * Places, removes and fires a trap on the map. initTrap() binds the StTrap record and initialises
 * the unit from its position and name. addTrap() registers the placed trap in defense.decos and
 * StorageStruct.my.traps and may spawn the next one. delDeco() removes those registrations along
 * with its grid cells. doAttack() deals the trap's damage, then calls onDead(), except when an
 * SEjector returns early.
 */
using System.Collections;
using Toolkit;
using data;
using System;
using UnityEngine;

	public class STrap : SMapUnit {
		/// <summary>
		/// Holds the most recently constructed STrap, subclasses included, since every constructor
		/// overwrites it.
		/// </summary>
		public static  STrap self;
		public StTrap stTrap;
			
		public STrap()
		{
      		self = this;
   		}
		
		
		
		public void initTrap(STown.State state, StTrap stTrap)
		{
			this.stTrap = stTrap;
			this.id = stTrap.trap().ID;
			init(stTrap.x, stTrap.y, stTrap.name(), 1, state, false);
		}
		
		
			
			//放置陷阱
		public void addTrap()
		{
			if (stTrap != null) {
				Database.Trap _trap = stTrap.trap();
				if (_trap != null) {
				        this.IsUp = false;
				        if (!IsUp) {
						defense.decos.Add(this);
				        }
					StorageStruct.my.traps.Add(stTrap);
					this.putDown();
					// When another trap of this type may still be added, the next coordinates
					// after mapXY are computed and a new trap is spawned there, with mapXY kept in
					// GLVar.historicalCoordinates.
					bool _isNiewObject = UIDataUtil.isCanAddNewObject(_trap);
					if (_isNiewObject) {
						Vector2 _j = STown.getNextXY(mapXY, tiled._num);
						GLVar.historicalCoordinates = mapXY;
						STown.self.addTrap(_trap, _j);
					}
					IsUp = true;
				}
				stTrap.isNew = false;
				UserTask.driveTask (UserTask.BUYTRAP, stTrap.trap().ID.ToString(), 0);
			}
		}
		
		
			//删除陷阱
		public void delDeco()
		{
			// A trap placed in this session sits in decos, one loaded with the village in traps.
			defense.traps.Remove (this);
			defense.decos.Remove (this);
			StorageStruct.my.traps.Remove(stTrap);
			STown.emptyLattice(poor(nowXY, initXY), tiled._num, this);
			UserTask.driveTask (UserTask.BUYTRAP, stTrap.trap().ID.ToString(), 0);
			// Destroyed only after it has left decos, traps, storage and its grid cells, so none
			// of them keeps a reference to it.
			GameObject.Destroy(gameObject);
		}

			
		#region 管理陷阱
		
		public override void doAttack()
		{
               	 FData.addDestroyTrap(this);
			Database.Trap trap = stTrap.trap();
			int hasten = trap.DamageRadius;
			int num2 = trap.Damage;
			if (hasten > 0) {
				ArrayList p = FPublic.getUnitsInScan2(target, this, hasten / GLVar.ratioOfDis);
				foreach (SFUnit sfu in p) {
					// An SEjector handles only the first unit found: it flings it unless isPekka()
					// is true, then returns, which skips onDead().
					if (this is SEjector) {
						SFCharacter c = (SFCharacter)sfu;
						if (c.isPekka() == false) {
							c.flyout();
						}
						return;
					}
					EffectHit.play(this, transform.position, FBullet.Type.Cannonball);
					SScreenShakes.play(null);
					SFCharacter f = (SFCharacter)sfu;
					f.cannonBurst();
					sfu.onHurt(num2, false);
				}
			} else {
				target.onHurt(num2, false);
			}
			onDead();
		}
		
		public override void doSearchTargert()
		{
			_doSearchTargert();
		}
		
		public override void onBeTarget(SFUnit unit)
		{
			_onBeTarget(unit);
		}
		
		
		public override void onDead()
		{
			_onDead();
		}
		
		
		/// <summary>
		/// Traps ignore incoming damage.
		/// </summary>
		public override void onHurt(int hurt, bool isSpell=false)
		{
		}
		
		
		
		public override void onNear()
		{
			_onNear();
		}
		
		
		public override void onSight()
		{
			_onSight();
		}
		
		
		public override void onTick()
		{
			_onTick();
		}
		
		public override void onRelieve()
		{
			_onRelieve();
		}
		
		#endregion
		
		
	}
