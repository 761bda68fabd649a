/*
 * Pooled smoke effect. play borrows an instance, sets its parent, scale and rotation, places it at
 * pos with random jitter and -50 local z, and plays the clip. finishPlay then hides the instance
 * and returns it at the last frame.
 */
using UnityEngine;
using Toolkit;

public class EffectSmoke_s1 : EffectBase
{
	static EffectSmoke_s1Pool effectPool=new EffectSmoke_s1Pool();

	public static void play(Vector3 pos)
	{
		EffectSmoke_s1 effect = (EffectSmoke_s1)effectPool.borrowObject	();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		// For example, a draw of 60 moves the effect 6 units on x.
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
		NGUITools.SetActive(effect.gameObject, true);
		effect.initAndPlay(effect.finishPlay);
	}

	public void finishPlay( object obj)
	{
		NGUITools.SetActive(((EffectSmoke_s1)obj).gameObject, false);
		effectPool.returnObject((EffectSmoke_s1)obj);
	}
	
}
