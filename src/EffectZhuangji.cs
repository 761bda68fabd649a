/*
 * Pooled impact effect, used for advanced stone hits. play borrows an instance, parents it under
 * the battle, and offsets it from pos by random jitter and -50 local z. It then starts the clip,
 * and finishPlay hides the instance and returns it after the last frame.
 */
using UnityEngine;
using Toolkit;

public class EffectZhuangji : EffectBase
{
	static EffectZhuangjiPool effectPool=new EffectZhuangjiPool();

	public static void play(Vector3 pos)
	{
		EffectZhuangji effect = (EffectZhuangji)effectPool.borrowObject	();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		// A draw of -5 gives a shift of -0.5.
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
		NGUITools.SetActive(effect.gameObject, true);
		effect.initAndPlay(effect.finishPlay);
	}

	public void finishPlay( object obj)
	{
		NGUITools.SetActive(((EffectZhuangji)obj).gameObject, false);
		effectPool.returnObject((EffectZhuangji)obj);
	}
	
}
