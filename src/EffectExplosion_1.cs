/*
 * Pooled explosion effect. play borrows an instance, parents and positions it at pos with a random
 * offset, and starts the clip. finishPlay runs on the final frame and hides the instance before
 * returning it to its pool.
 */
using UnityEngine;
using Toolkit;

public class EffectExplosion_1 : EffectBase
{
	static EffectExplosion_1Pool effectPool=new EffectExplosion_1Pool();

	public static void play(Vector3 pos)
	{
		EffectExplosion_1 effect = (EffectExplosion_1)effectPool.borrowObject	();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		// Each axis shifts by NextInt(-100, 100) / 10, so 15 gives 1.5.
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
		NGUITools.SetActive(effect.gameObject, true);
		effect.initAndPlay(effect.finishPlay);
	}

	public void finishPlay( object obj)
	{
		NGUITools.SetActive(((EffectExplosion_1)obj).gameObject, false);
		effectPool.returnObject((EffectExplosion_1)obj);
	}
	
}
