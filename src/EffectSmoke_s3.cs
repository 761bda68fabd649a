/*
 * Pooled smoke effect, used for wizard and lightning hits. play borrows an instance, parents it
 * under the battle, and places it at pos with jitter and a -50 z offset before starting the clip.
 * At the final frame, finishPlay hides the instance and pools it.
 */
using UnityEngine;
using Toolkit;

public class EffectSmoke_s3 : EffectBase
{
	static EffectSmoke_s3Pool effectPool=new EffectSmoke_s3Pool();

	public static void play(Vector3 pos)
	{
		EffectSmoke_s3 effect = (EffectSmoke_s3)effectPool.borrowObject	();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		// A draw of -25 gives an x offset of -2.5.
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
		NGUITools.SetActive(effect.gameObject, true);
		effect.initAndPlay(effect.finishPlay);
	}

	public void finishPlay( object obj)
	{
		NGUITools.SetActive(((EffectSmoke_s3)obj).gameObject, false);
		effectPool.returnObject((EffectSmoke_s3)obj);
	}
	
}
