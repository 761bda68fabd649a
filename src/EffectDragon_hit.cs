/*
 * Uses the same pooled one-shot pattern as the other clip effects. play takes an instance from
 * this class's own pool, places it under the battle at pos with jitter, and starts it. At the
 * clip's end, finishPlay deactivates it and returns it.
 */
using UnityEngine;
using Toolkit;

public class EffectDragon_hit : EffectBase
{
	static EffectDragon_hitPool effectPool=new EffectDragon_hitPool();

	public static void play(Vector3 pos)
	{
		EffectDragon_hit effect = (EffectDragon_hit)effectPool.borrowObject	();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		// A draw of -42 gives an x shift of -4.2.
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
		NGUITools.SetActive(effect.gameObject, true);
		effect.initAndPlay(effect.finishPlay);
	}

	public void finishPlay( object obj)
	{
		NGUITools.SetActive(((EffectDragon_hit)obj).gameObject, false);
		effectPool.returnObject((EffectDragon_hit)obj);
	}
	
}
