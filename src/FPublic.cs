/*
 * Static battle queries and helpers built on the shared battle in SCfg.self.battle: the defending
 * side's characters, buildings and traps, and the attacking side's running characters. Most
 * queries copy one side's lists into a temporary ArrayList. They keep the units that
 * isAttackTarget (or isScanTarget for traps) allows, filter them by liveness, wall status and
 * distance in localPosition x/y, and then return either the nearest one or a list sorted with
 * DistanceComparer2 around a reference object. Offensive characters favour buildings whose class
 * matches their PreferedTargetBuilding. Other helpers choose walls to break through, make units
 * search again when a troop joins or a wall falls, spread troops over arrival points, limit
 * repeated sound playback and deploy pooled characters.
 */
using UnityEngine;
using Business;
using System.Collections;
using data;
using Database;

// 功能：模块functions

public class FPublic {

	/// <summary>
	/// Maps an AudioClip name to the number of plays in progress. playSound2 increments it, and
	/// finishPlaySound decrements it when the callback passed to Utl.PlaySoundWithCallback runs.
	/// </summary>
	private static Hashtable playSoundCount = new Hashtable();
    /// <summary>
    /// Caches resource path to loaded AudioClip. playSound2 reads and fills it while holding a lock
    /// on this table.
    /// </summary>
    private static Hashtable soudMap = new Hashtable();

    /// <summary>
    /// isDefense picks the lists to scan: true gives the defense characters and buildings, false
    /// gives the offense runCharacters. A side that is null yields an empty list. A negative r
    /// turns off both the distance test and the death test, so r = -1 returns the whole side in
    /// list order, dead units included. Callers that pass -1 must drop dead units themselves.
    /// </summary>
    public static ArrayList getUnitsInRadius(Vector2 pos, float r, bool isDefense) {//扫描筛选
		ArrayList tempResults = new ArrayList();
		ArrayList allUnits = new ArrayList();

		if (isDefense) {
			if (SCfg.self.battle.defense != null) {
				allUnits.AddRange (SCfg.self.battle.defense.characters);
				allUnits.AddRange (SCfg.self.battle.defense.buildings);
			}
		} else {
			if (SCfg.self.battle.offense != null) {
				allUnits.AddRange (SCfg.self.battle.offense.runCharacters);
			}
		}
	
		if (allUnits == null) return tempResults;

		Vector2 p1 = pos;

		foreach (SFUnit unit in allUnits) {

			Vector2 p2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);

			if (r < 0 || (!unit.isDead && Vector2.Distance (p1, p2) <= r)) {

				tempResults.Add (unit);
			}
		}

		// The temporary list only holds copies of references from the battle lists, so clearing it
		// leaves the battle untouched.
		allUnits.Clear ();
		allUnits = null;
		
		return tempResults;
	}


	//获取自己圈子单位里可选择目标
	public static ArrayList getUnitsInRadius(SFUnit attacker, SFUnit unit, float r) {
		// Searches the side that unit itself belongs to, centred on unit. It keeps the units
		// attacker may hit according to isAttackTarget, that are alive and within r of unit, and
		// sorts them with DistanceComparer2 around unit.
		ArrayList tempResults = new ArrayList();

		if (unit == null) return tempResults;

		ArrayList allUnits = new ArrayList();

		if (unit.isDefense) {
			if (SCfg.self.battle.defense != null) {
				allUnits.AddRange (SCfg.self.battle.defense.characters);
				allUnits.AddRange (SCfg.self.battle.defense.buildings);
			}
		} else {
			if (SCfg.self.battle.offense != null) {
				allUnits.AddRange (SCfg.self.battle.offense.runCharacters);
			}
		}

		if (allUnits == null) return tempResults;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);

		foreach (SFUnit u in allUnits) {
			if (FPublic.isAttackTarget (attacker, u)) {
			} else {
				continue;
			}

			Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);

			if (!u.isDead && Vector2.Distance (p1, p2) <= r) {
				tempResults.Add (u);
			}
		}
		
		tempResults.Sort (new DistanceComparer2 (unit.gameObject));
		
		allUnits.Clear ();
		allUnits = null;
		
		return tempResults;
	}
	
	//判断攻击目标是否适用
	public static bool isAttackTarget(SFUnit attacker, SFUnit target) {
		// A character attacker hits buildings only if GroundTargets is set. It hits characters by
		// AirTargets or GroundTargets, depending on the target's IsFlying. A building attacker
		// uses its building data's flags and never targets buildings. Any attacker that is neither
		// a character nor a building gets false. The casts rely on isCharacter and isBuilding
		// matching the real type.
		if (attacker.isCharacter) {
			SFCharacter att = (SFCharacter)attacker;
			if (target.isBuilding) {
				return att.mAttr.data.GroundTargets;
			} else if (target.isCharacter) {
				SFCharacter tag = (SFCharacter)target;
				return tag.mAttr.data.IsFlying ? att.mAttr.data.AirTargets : att.mAttr.data.GroundTargets;
			} else {
				return false;
			}
		} else if (attacker.isBuilding) {
			SBuilding att = (SBuilding)attacker;
			if (target.isCharacter) {
				SFCharacter tag = (SFCharacter)target;
				return tag.mAttr.data.IsFlying ? att.stBuilding.building().AirTargets : att.stBuilding.building().GroundTargets;
			} else {
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Offense units search the defense characters and buildings; other units search the offense
	/// runCharacters. For offense, buildings whose BuildingClass matches the attacker's
	/// PreferedTargetBuilding go to a separate list, other walls are skipped, and r &lt; 0 turns
	/// off the range and death tests. A defending unit gets every offense unit it may attack, with
	/// no range or death test. The final list is sorted with DistanceComparer2 around unit.
	/// </summary>
	public static ArrayList getUnitsInScan(SFUnit unit, float r) {//扫描筛选
		ArrayList tempResults = new ArrayList();
		ArrayList priorityResults = new ArrayList();
		
		if (unit == null) return tempResults;
		
		ArrayList allUnits = new ArrayList();
		
		if (unit.isOffense) {
			if (SCfg.self.battle.defense != null) {
				allUnits.AddRange (SCfg.self.battle.defense.characters);
				allUnits.AddRange (SCfg.self.battle.defense.buildings);
			}
		} else {
			if (SCfg.self.battle.offense != null) {
				allUnits.AddRange (SCfg.self.battle.offense.runCharacters);
			}
		}
		
		if (allUnits == null) return tempResults;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		
		// Becomes true as soon as any attackable preferred-class building exists, even a dead or
		// out-of-range one. The result can then be the priority list alone, and that list may be
		// empty.
		bool isFind = false;

		// 神枪手·击坏：最先对准设施来攻击
		if (unit.isOffense) {
			foreach (SFUnit u in allUnits) {
				if (FPublic.isAttackTarget (unit, u)) {
				} else {
					continue;
				}
				// Casting unit to SFCharacter assumes that offense units are characters.
				if (u.isBuilding && ((SFCharacter)unit).mAttr.data.PreferedTargetBuilding == ((SBuilding)u).stBuilding.building().BuildingClass) {
					isFind = true;
					Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
					if (r < 0 || (!u.isDead && Vector2.Distance (p1, p2) <= r)) {
						priorityResults.Add (u);
					}
				} else {
					if (u.isWall) continue;
					Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
					if (r < 0 || (!u.isDead && Vector2.Distance (p1, p2) <= r)) {
						tempResults.Add (u);
					}
				}
			}
		} else {
			foreach (SFUnit u in allUnits) {
				if (FPublic.isAttackTarget (unit, u)) {
				} else {
					continue;
				}
				tempResults.Add (u);
			}
		}
		
		// Example: a preferred building lies 12 away with r = 8. priorityResults is empty, yet it
		// replaces three ordinary targets that are in range, so the caller gets no target.
		if (isFind) {
			tempResults.Clear ();
			tempResults = priorityResults;
		}

		tempResults.Sort (new DistanceComparer2 (unit.gameObject));
		
		allUnits.Clear ();
		allUnits = null;
		
		return tempResults;
	}
	
	/// <summary>
	/// Returns the first leader in list order, not the nearest one. A match is a living character
	/// on unit's own side within r, with the same GID and isLeader set. The own side is the defense
	/// characters if unit isDefense, otherwise the offense runCharacters. Unit itself matches at
	/// distance 0 when it is such a leader. Every listed unit and unit itself are cast to
	/// SFCharacter.
	/// </summary>
	public static SFUnit getLeaderInScan(SFUnit unit, float r) {
		SFUnit leader = null;
		
		ArrayList allUnits = new ArrayList();
		
		if (unit.isDefense) {
			allUnits.AddRange (SCfg.self.battle.defense.characters);
		} else {
			allUnits.AddRange (SCfg.self.battle.offense.runCharacters);
		}
		
		if (allUnits == null) return null;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		
		foreach (SFUnit u in allUnits) {
			Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);

			if (!u.isDead && Vector2.Distance (p1, p2) <= r && ((SFCharacter)u).mAttr.data.GID == ((SFCharacter)unit).mAttr.data.GID && ((SFCharacter)u).isLeader) {
				leader = u;
				break;
			}
		}
		
		allUnits.Clear ();
		allUnits = null;
		
		return leader;
	}

	/// <summary>
	/// Works like getUnitsInScan without the preferred-building rule. It returns attackable,
	/// living, non-wall enemies within r of unit, sorted around unit. Offense units search the
	/// defense buildings first, then the characters.
	/// </summary>
	public static ArrayList getUnitsInScanAll(SFUnit unit, float r) {//扫描筛选
		ArrayList tempResults = new ArrayList();
		
		if (unit == null) return tempResults;
		
		ArrayList allUnits = new ArrayList();
		
		if (unit.isOffense) {
			if (SCfg.self.battle.defense != null) {
				allUnits.AddRange (SCfg.self.battle.defense.buildings);
				allUnits.AddRange (SCfg.self.battle.defense.characters);
			}
		} else {
			if (SCfg.self.battle.offense != null) {
				allUnits.AddRange (SCfg.self.battle.offense.runCharacters);
			}
		}
		
		if (allUnits == null) return tempResults;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		
		foreach (SFUnit u in allUnits) {
			if (FPublic.isAttackTarget (unit, u)) {
			} else {
				continue;
			}

			if (u.isWall) continue;

			Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
			
			if (!u.isDead && Vector2.Distance (p1, p2) <= r) {
				tempResults.Add (u);
			}
		}
		
		tempResults.Sort (new DistanceComparer2 (unit.gameObject));
		
		allUnits.Clear ();
		allUnits = null;
		
		return tempResults;
	}

	/// <summary>
	/// Returns the walls among the defense buildings within r of unit, sorted around unit. Dead
	/// walls are not filtered out, and attack rules are not checked.
	/// </summary>
	public static ArrayList getWallsInScan(SFUnit unit, float r) {//扫描筛选
		ArrayList tempResults = new ArrayList();
		
		if (unit == null) return tempResults;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		
		// This is the battle's own list, not a copy, so unlike the other scans it is not cleared
		// afterwards.
		ArrayList allUnits = SCfg.self.battle.defense.buildings;
			
		Vector2 p2;

		foreach (SFUnit u in allUnits) {
			if (!u.isWall) continue;

			p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);

			if (Vector2.Distance (p1, p2) <= r) {
				tempResults.Add (u);
			}
		}
		
		tempResults.Sort (new DistanceComparer2 (unit.gameObject));
		
		return tempResults;
	}

	/// <summary>
	/// For offense, it tracks the nearest living preferred-class building and the nearest other
	/// living non-wall target separately, and returns the preferred one whenever one was found. For
	/// defense, it returns the nearest attackable offense unit. A stored distance of about zero
	/// stands for "none chosen yet".
	/// </summary>
	public static SFUnit getNearestUnit(SFUnit unit) {
		if (unit == null) return null;

		ArrayList allUnits = new ArrayList();
		
		if (unit.isOffense) {
			allUnits.AddRange (SCfg.self.battle.defense.characters);
			allUnits.AddRange (SCfg.self.battle.defense.buildings);
		} else {
			allUnits.AddRange (SCfg.self.battle.offense.runCharacters);
		}
		
		if (allUnits == null) return null;

		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);

		SFUnit nearestUnit = null;
		SFUnit priorityNearestUnit = null;
		float dis = 0.0f;
		float priorityDistance = 0.0f;
		float d;

		if (unit.isOffense) {
			foreach (SFUnit u in allUnits) {
				if (FPublic.isAttackTarget (unit, u)) {
				} else {
					continue;
				}
				// 神枪手·击坏：最先对准设施来攻击
				if (u.isBuilding && ((SFCharacter)unit).mAttr.data.PreferedTargetBuilding == ((SBuilding)u).stBuilding.building().BuildingClass) {
					if(!u.isDead)
					{
						Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
						d = Vector2.Distance(p1, p2);
						
						if (priorityDistance <= 0.001f || d < priorityDistance) {
							priorityDistance = d;
							priorityNearestUnit = u;
						}
					}
				} else {
					if(u.isWall) continue;
					if(!u.isDead)
					{
						Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
						d = Vector2.Distance(p1, p2);
						
						if (dis <= 0.001f || d < dis) {
							dis = d;
							nearestUnit = u;
						}
					}
				}
			}
		} else {
			foreach (SFUnit u in allUnits) {
				if (FPublic.isAttackTarget (unit, u)) {
				} else {
					continue;
				}
				Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
				d = Vector2.Distance(p1, p2);

				if (dis <= 0.001f || d < dis) {
					dis = d;
					nearestUnit = u;
				}
			}
		}
		
		allUnits.Clear ();
		allUnits = null;

		// Example: a preferred building 20 away and a cannon 5 away give the preferred building.
		return priorityNearestUnit == null ? nearestUnit : priorityNearestUnit;
	}

	/// <summary>
	/// The nearest living enemy that unit may attack, or, for a trap, that sets it off. With
	/// inRange only enemies within unit's own range count (getTargetRange), so a mortar skips
	/// troops inside its minimum range; without it any enemy counts.
	/// </summary>
	public static SFUnit getNearestUnit2(SMapUnit unit, bool inRange) {
		if (unit == null) return null;

		ArrayList allUnits = getUnitsInRadius (Vector2.zero, -1, unit.isOffense);	// the other side, all of it

		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);

		SFUnit nearestUnit = null;
		float dis = 0.0f;
		float d;

		foreach (SFUnit u in allUnits) {
			// r = -1 in the call above also skipped getUnitsInRadius's death test, so dead units
			// and walls are dropped here.
			if (u.isDead || u.isWall || !FPublic.isScanTarget (unit, u)) continue;
			if (inRange && !unit.getTargetRange (u, false, false)) continue;

			Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
			d = Vector2.Distance(p1, p2);

			// nearestUnit == null marks the first candidate, so a unit at distance 0 is kept. The
			// methods that use a zero-distance sentinel do not keep it.
			if (nearestUnit == null || d < dis) {
				dis = d;
				nearestUnit = u;
			}
		}

		allUnits.Clear ();
		allUnits = null;

		return nearestUnit;
	}

	/// <summary>
	/// The living enemies of attacker within r of center, nearest to center first: the units a
	/// splash or a trap hits around its target.
	/// </summary>
	public static ArrayList getUnitsInScan2(SFUnit center, SFUnit attacker, float r) {
		ArrayList tempResults = new ArrayList();

		if (center == null || attacker == null) return tempResults;

		ArrayList allUnits = getUnitsInRadius (Vector2.zero, -1, attacker.isOffense);	// the other side, all of it

		Vector2 p1 = new Vector2 (center.transform.localPosition.x, center.transform.localPosition.y);

		foreach (SFUnit u in allUnits) {
			// Dead units come back from the r = -1 scan, so they are dropped here together with
			// walls.
			if (u.isDead || u.isWall || !FPublic.isScanTarget (attacker, u)) continue;

			Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);

			if (Vector2.Distance (p1, p2) <= r) {
				tempResults.Add (u);
			}
		}

		tempResults.Sort (new DistanceComparer2 (center.gameObject));

		allUnits.Clear ();
		allUnits = null;

		return tempResults;
	}

	// A trap is set off by the troops its AirTrigger/GroundTrigger allow; others as isAttackTarget.
	static bool isScanTarget(SFUnit attacker, SFUnit target) {
		// isAttackTarget returns false for an attacker that is neither a character nor a building,
		// so a trap's triggers are read from its own trap data instead.
		if (attacker.isTrap) {
			if (!target.isCharacter) return false;
			Database.Trap trap = ((STrap)attacker).stTrap.trap();
			return ((SFCharacter)target).mAttr.data.IsFlying ? trap.AirTrigger : trap.GroundTrigger;
		}
		return FPublic.isAttackTarget (attacker, target);
	}
	
	/// <summary>
	/// Returns the nearest living, attackable, non-wall enemy, with no preferred-building rule.
	/// index counts living candidates, so the first one is always taken whatever its distance.
	/// </summary>
	public static SFUnit getNearestUnitAll(SFUnit unit) {
		if (unit == null) return null;
		
		ArrayList allUnits = new ArrayList();
		
		if (unit.isOffense) {
			allUnits.AddRange (SCfg.self.battle.defense.buildings);
			allUnits.AddRange (SCfg.self.battle.defense.characters);
		} else {
			allUnits.AddRange (SCfg.self.battle.offense.runCharacters);
		}
		
		if (allUnits == null) return null;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		
		SFUnit nearestUnit = null;
		float dis = 0.0f;
		int index = 0;
		float d;
		
		foreach (SFUnit u in allUnits) {
			if (FPublic.isAttackTarget (unit, u)) {
			} else {
				continue;
			}
			if (u.isWall) {
				continue;
			}

			if (!u.isDead) {
				Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
				d = Vector2.Distance(p1, p2);
				
				if (index == 0 || d < dis) {
					dis = d;
					nearestUnit = u;
				}
				index++;
			}
		}
		
		allUnits.Clear ();
		allUnits = null;
		
		return nearestUnit;
	}

    /// <summary>
    /// Among the offense runCharacters that unit may attack and that are alive, picks the one
    /// missing the most hitpoints (data Hitpoints minus currHitpoints). Example: 100 max with 40
    /// left gives 60, which beats 200 max with 150 left giving 50. If nobody is hurt, the first
    /// living candidate is returned; with no candidates, null.
    /// </summary>
    public static SFUnit getBadestHealthChar(SFUnit unit)
    {
        ArrayList allUnits = new ArrayList();

        allUnits.AddRange(SCfg.self.battle.offense.runCharacters);

        if (allUnits == null) return null;

        SFUnit nearestUnit = null;
        float h = 0.0f;
        int index = 0;
        float health;

        foreach (SFUnit u in allUnits)
        {
            if (FPublic.isAttackTarget(unit, u))
            {
            }
            else
            {
                continue;
            }
            
            if (!u.isDead)
            {
                health = ((SFCharacter)u).mAttr.data.Hitpoints - u.currHitpoints;

                if (index == 0 || health > h)
                {
                    h = health;
                    nearestUnit = u;
                }
                index++;
            }
        }

        allUnits.Clear();
        allUnits = null;

        return nearestUnit;
    }
	
	
	/// <summary>
	/// Returns the nearest wall to unit by local x/y. Dead walls and attack rules are not checked.
	/// Offense units search the defense buildings and characters; other units search the offense
	/// runCharacters.
	/// </summary>
	public static SFUnit getNearestWall(SFUnit unit) {
		if (unit == null) return null;
		
		ArrayList allUnits = new ArrayList();
		
		if (unit.isOffense) {
			allUnits.AddRange (SCfg.self.battle.defense.buildings);
			allUnits.AddRange (SCfg.self.battle.defense.characters);
		} else {
			allUnits.AddRange (SCfg.self.battle.offense.runCharacters);
		}
		
		if (allUnits == null) return null;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		
		SFUnit nearestUnit = null;
		float dis = 0.0f;
		int index = 0;
		float d;
		
		foreach (SFUnit u in allUnits) {
			if (!u.isWall) continue;

			Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
			d = Vector2.Distance(p1, p2);
			
			if (index == 0 || d < dis) {
				dis = d;
				nearestUnit = u;
			}
			index++;
		}
		
		allUnits.Clear ();
		allUnits = null;
		
		return nearestUnit;
	}

	/// <summary>
	/// Uses world x/z instead of local x/y and searches only the defense buildings. Each wall
	/// scores twice its distance from pos plus its distance to target, which favours walls near pos
	/// that also lie toward target. Example: a wall 3 from pos and 10 from target scores 16, while
	/// one 5 from pos and 4 from target scores 14 and wins.
	/// </summary>
	public static SFUnit getNearestWall(Vector3 pos, GameObject target) {
		if (target == null) return null;
		
		ArrayList allUnits = new ArrayList();
		
		
		allUnits.AddRange (SCfg.self.battle.defense.buildings);
		
		if (allUnits == null) return null;
		
		Vector2 p1 = new Vector2 (pos.x, pos.z);
		
		SFUnit nearestUnit = null;
		float dis = 0.0f;
		int index = 0;
		Vector2 p2;
		
		Vector2 tv = new Vector2 (target.transform.position.x, target.transform.position.z);
		float d;

		foreach (SFUnit u in allUnits) {
			if (!u.isWall) continue;
			
			p2 = new Vector2 (u.transform.position.x, u.transform.position.z);
			d = Vector2.Distance(p1, p2) * 2 + Vector2.Distance(p2, tv);

			if (index == 0 || d < dis) {
				dis = d;
				nearestUnit = u;
			}
			index++;
		}
		
		allUnits.Clear ();
		allUnits = null;
		
		return nearestUnit;
	}
	
	
	/// <summary>
	/// Picks a wall to break through on the way from unit to targetBuilding. For each wall within
	/// 500 of unit, it compares the Utl.calculateAngle from unit to the target with the one from
	/// the wall to the target. A difference under 10 puts the wall roughly on the line of approach.
	/// </summary>
	public static SFUnit getOptimalAttackWall(SFUnit unit, SFUnit targetBuilding) {
		float angle = 0;
		float angleTemp = 0;
		
		float dis = 0;
		SFUnit result = null;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		Vector2 p2;
		Vector2 p3 = new Vector2 (targetBuilding.transform.localPosition.x, targetBuilding.transform.localPosition.y);
		
		float angleOriginal = Utl.calculateAngle (p1, p3);
		
		ArrayList walls = getWallsInScan (unit, 500);
			
		float temp;
		foreach (SFUnit wall in walls) {
			p2 = new Vector2 (wall.transform.localPosition.x, wall.transform.localPosition.y);

			angleTemp = Utl.calculateAngle (p2, p3);
			angle = angleOriginal - angleTemp;

			// Within 10 degrees, a wall already under attack is taken at once. Otherwise the
			// nearest wall within 10 degrees is kept.
			if (Mathf.Abs (angle) < 10 && wall.isOnAttacking) {
				result = wall;
				break;
			} else if (Mathf.Abs (angle) < 10) {
				temp = Vector2.Distance (p1, p2);
				// A dis near zero means no wall has been kept yet. The >= test lets a later wall
				// at equal distance replace the earlier one.
				if (dis <= 0.01f || dis >= temp) {
					dis = temp;
					result = wall;
				}
			}
		}

		// A wall farther from the target than unit is not between them, so no wall is returned.
		// Example: unit 8 from the building and the wall 11 from it give null.
		if (result != null) {
			p2 = new Vector2(result.transform.localPosition.x, result.transform.localPosition.y);
			Vector2 p3_ = new Vector2(targetBuilding.transform.localPosition.x, targetBuilding.transform.localPosition.y);
			if (Vector2.Distance (p1, p3_) < Vector2.Distance (p2, p3_))
				result = null;
		}

		return result;
	}

	public static void someOneJoin(SFCharacter unit) {
		// Every defense character, building and trap runs its target search again, so they can
		// react to the new arrival.
		foreach (SFUnit buildOrChar in SCfg.self.battle.defense.characters) {
			buildOrChar.doSearchTargert ();
		}
		foreach (SFUnit buildOrChar in SCfg.self.battle.defense.buildings) {
			buildOrChar.doSearchTargert ();
		}

		foreach (SFUnit buildOrChar in SCfg.self.battle.defense.traps) {
			buildOrChar.doSearchTargert ();
		}
	}
	
	public static void someOneDead(SFUnit unit) {
		if (unit == null)
			return;

		// Only a destroyed wall matters here. Each offense character whose inScan covers that wall
		// runs its target search again, so characters near it can choose anew.
		if (unit.isBuilding && unit.isWall) {
			foreach (SFCharacter character in SCfg.self.battle.offense.runCharacters) {
				if(character != null && character.inScan(unit))
				{
					character.doSearchTargert();
				}
			}
		}
	}
	
	/// <summary>
	/// Counts the entries in the opposing side's lists. Dead units still held in those lists are
	/// counted too.
	/// </summary>
	public static int getEnemyNum(SFUnit unit) {
		int enemySum = 0;
		if (unit.isDefense) {
			enemySum = SCfg.self.battle.offense.runCharacters.Count;
		} else {
			enemySum = SCfg.self.battle.defense.buildings.Count;
			enemySum += SCfg.self.battle.defense.characters.Count;
		}

		return enemySum;
	}

	/// <summary>
	/// Keeps the three child points of pointRoot nearest to unit in world x/z. When a closer point
	/// appears, the first and second are shifted down. pointRoot needs at least three children for
	/// both extra points to be set.
	/// </summary>
	public static Vector3 getArrivePoint(SFUnit unit, Transform pointRoot) {
		if (pointRoot == null)
			return Vector3.zero;

		float disOne = 0;
		float disTwo = 0;
		float disThr = 0;
		float dis = 0;

		Transform nearPoint = null;
		Transform nearPointExtOne= null;
		Transform nearPointExtTwo= null;

		Vector2 p1 = new Vector2(unit.transform.position.x, unit.transform.position.z);
		Vector2 p2;
		Transform t;
		
		for (int i = 0; i < pointRoot.childCount; i++) {
			t = pointRoot.GetChild(i);
			p2 = new Vector2(t.position.x, t.position.z);
			
			dis = Vector2.Distance(p1, p2);
			
			// A distance below 0.01 doubles as an empty slot.
			if (disOne < 0.01f || dis < disOne) {
				disThr = disTwo;
				nearPointExtTwo = nearPointExtOne;
				
				disTwo = disOne;
				nearPointExtOne = nearPoint;
				
				disOne = dis;
				nearPoint = t;
			} else if (disTwo < 0.01f || dis < disTwo) {
				disThr = disTwo;
				nearPointExtTwo = nearPointExtOne;
				
				disTwo = dis;
				nearPointExtOne = t;
			} else if (disThr < 0.01f || dis < disThr) {
				disThr = dis;
				nearPointExtTwo = t;
			}
		}

		// nearPoint plus (ext minus nearPoint) equals ext. The result is therefore the
		// second-nearest point when randomX > 0, otherwise the third-nearest, in both cases plus
		// the random offset.
		Vector3 offset = Vector3.zero;
		if (((SFCharacter)unit).randomX > 0)
		{
			offset = nearPointExtOne.position - nearPoint.position;
		} else {
			offset = nearPointExtTwo.position - nearPoint.position;
		}
		// Example: randomX 5 and randomY -3 give an offset of (0.5, 0, -0.3), added to the
		// second-nearest point.
		Vector3 randomOffset = new Vector3 (((SFCharacter)unit).randomX / 10f, 0, ((SFCharacter)unit).randomY / 10f);
		return nearPoint.position+offset+randomOffset;
	}

	/// <summary>
	/// Among walls within 500 of wall, returns the nearest one with isOnAttacking set; wall itself
	/// counts at distance 0 if it is being attacked. With none, it returns wall itself.
	/// </summary>
	public static SFUnit getWallScanHasAttackWall(SFUnit wall) {
		ArrayList walls = FPublic.getWallsInScan (wall, 500f);
		float dis = 0f;
		int index = 0;
		float d;
		SFUnit result = wall;
		Vector2 p1 = new Vector2 (wall.transform.localPosition.x, wall.transform.localPosition.y);
		Vector2 p2;

		foreach (SFUnit u in walls) {
			if (u.isOnAttacking) {
				p2  = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
				d = Vector2.Distance (p1, p2);
				
				if (index == 0 || d < dis) {
					dis = d;
					result = u;
				}
				index ++;
			}
		}
		return result;
	}
	
	public static SFUnit getNearestRscBuilding(SFUnit unit) {
		// Reads unit's own battle rather than SCfg.self.battle. Returns the nearest living defense
		// building with isRB set that unit may attack, or null.
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		
		SFUnit nearestUnit = null;
		float dis = 0.0f;
		int index = 0;
		Vector2 p2;
		float d;
		foreach (SFUnit u in unit.battle.defense.buildings) {
			if (FPublic.isAttackTarget (unit, u)) {
			} else {
				continue;
			}
			if (!((SMapUnit)u).isRB) {
				continue;
			}
			if (!u.isDead) {
				p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
				d = Vector2.Distance(p1, p2);
				
				if (index == 0 || d < dis) {
					dis = d;
					nearestUnit = u;
				}
				index++;
			}
		}
		return nearestUnit;
	}

	public static ArrayList getRscBuildingsInScan(SFUnit unit, float r) {//扫描筛选
		// Returns defense buildings with isRB set that unit may attack, alive and within r, sorted
		// around unit. allUnits is the battle's own list, so it is left uncleared.
		ArrayList tempResults = new ArrayList();
		
		if (unit == null) return tempResults;
		
		ArrayList allUnits = SCfg.self.battle.defense.buildings;
		
		if(allUnits == null) return tempResults;
		
		Vector2 p1 = new Vector2 (unit.transform.localPosition.x, unit.transform.localPosition.y);
		
		foreach (SFUnit u in allUnits) {
			if (FPublic.isAttackTarget (unit, u)) {
			} else {
				continue;
			}
			if (!((SMapUnit)u).isRB) {
				continue;
			}
			Vector2 p2 = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);
			
			if (!u.isDead && Vector2.Distance (p1, p2) <= r) {
				tempResults.Add (u);
			}
		}
		
		tempResults.Sort (new DistanceComparer2 (unit.gameObject));
		
		return tempResults;
	}

	public static ArrayList getRscBuildings(SFUnit unit) {
		// Works like getRscBuildingsInScan with no range limit, again sorted around unit.
		ArrayList tempResults = new ArrayList();
		
		ArrayList allUnits = null;
		
		allUnits = SCfg.self.battle.defense.buildings;
		
		if(allUnits == null) return tempResults;
		
		foreach (SFUnit u in allUnits) {
			if (FPublic.isAttackTarget (unit, u)) {
			} else {
				continue;
			}
			if (!((SMapUnit)u).isRB) {
				continue;
			}
			if (!u.isDead) {
				tempResults.Add (u);
			}
		}
		
		tempResults.Sort (new DistanceComparer2 (unit.gameObject));
		
		return tempResults;
	}

    public static void playSound(string sname)
    {
        // Resolves the named effect through DEffects and plays its Sound path.
        Effect e = DEffects.getByName(sname);
        playSound2(e.Sound);
    }
	 //同一声音最多同时播放3次
    public static void playSound2(string soundPath)
    {
        // Loads each path once into soudMap; a failed load stores null, so the load is tried again
        // on the next call. Plays are counted per clip name and refused once 3 are in progress,
        // and the count drops when finishPlaySound runs. Example: a fourth call while three plays
        // of the same clip are running does nothing.
        if (!string.IsNullOrEmpty(soundPath))
        {
            lock (soudMap)
            {
                AudioClip sound = (AudioClip)soudMap[soundPath];
                if (sound == null)
                {
                    sound = UnityEngine.Resources.Load(soundPath	, typeof(AudioClip)) as AudioClip;
                    soudMap[soundPath] = sound;
                }
                if (sound != null)
                {
					if (playSoundCount[sound.name] == null || (int)playSoundCount[sound.name] < 3)
					{
						playSoundCount[sound.name] = (playSoundCount[sound.name] == null ? 0 : (int)playSoundCount[sound.name]) + 1;
                    	Utl.PlaySoundWithCallback(SCfg.self, sound, finishPlaySound);
					}
                }
            }
        }
    }
	
    private static void finishPlaySound(object obj)
    {
        // obj is the AudioClip handed back by the callback. Decrementing and then clamping at 0
        // keeps extra callbacks from driving the count negative.
        AudioClip sound = (AudioClip)obj;
        if (sound != null)
        {
			playSoundCount[sound.name] = (playSoundCount[sound.name] == null ? 0 : (int)playSoundCount[sound.name]) - 1;
			playSoundCount[sound.name] = (int)playSoundCount[sound.name] < 0 ? 0 : playSoundCount[sound.name];
        }
    }
	
	public static SFCharacter deployCharacter(string name, int lev, Vector3 position, FOffense offense, FDefense defense = null, int unionID = -1, SFUnit home = null) {
		// Takes a character from CharacterPool by name and keeps its GameObject inactive while it
		// is parented to the battle and given unit scale, zero rotation and the world position.
		// home is set and init(lev, offense, defense) runs before unionID is assigned, so init
		// does not see the new unionID. Activating last means Unity's enable callbacks see the
		// configured character.
		SFCharacter character = (SFCharacter)CharacterPool.borrowObj(name);
		character.gameObject.SetActive(false);
		character.gameObject.transform.parent = SCfg.self.battle.transform;
		character.gameObject.transform.localScale = Vector3.one;
		character.gameObject.transform.localEulerAngles = Vector3.zero;
		character.gameObject.transform.position = position;

        character.home = home;
		character.init(lev, offense, defense);
		character.unionID = unionID;
		character.gameObject.SetActive(true);
		return character;
	}
}
