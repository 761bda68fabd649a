/*
 * Pooled one-shot effect. play borrows an instance, parents it under the battle and places it at
 * pos. It then adds a random x-y jitter and a -50 local z offset and starts the clip. When the
 * last frame is reached, finishPlay hides the instance and returns it to the pool.
 */
using UnityEngine;
using Toolkit;

public class EffectBalloon : EffectBase
{
	static EffectBalloonPool effectPool=new EffectBalloonPool();

	public static void play(Vector3 pos)
	{
		EffectBalloon effect = (EffectBalloon)effectPool.borrowObject	();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		// The jitter is NextInt(-100, 100) / 10, so a draw of 37 moves the effect by 3.7.
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
		NGUITools.SetActive(effect.gameObject, true);
		effect.initAndPlay(effect.finishPlay);
	}

	public void finishPlay( object obj)
	{
		NGUITools.SetActive(((EffectBalloon)obj).gameObject, false);
		effectPool.returnObject((EffectBalloon)obj);
	}
	
}
