/*
 * Pooled smoke effect, used for stone hits. play takes an instance from its pool, attaches it to
 * the battle, and places it at pos with random x-y jitter and -50 local z. It then starts the
 * clip, and finishPlay hides and returns the instance once the clip ends.
 */
using UnityEngine;
using Toolkit;

public class EffectSmoke_s4 : EffectBase
{
	static EffectSmoke_s4Pool effectPool=new EffectSmoke_s4Pool();

	public static void play(Vector3 pos)
	{
		EffectSmoke_s4 effect = (EffectSmoke_s4)effectPool.borrowObject	();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		// For example, 80 / 10 gives a shift of 8.
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
		NGUITools.SetActive(effect.gameObject, true);
		effect.initAndPlay(effect.finishPlay);
	}

	public void finishPlay( object obj)
	{
		NGUITools.SetActive(((EffectSmoke_s4)obj).gameObject, false);
		effectPool.returnObject((EffectSmoke_s4)obj);
	}
	
}
