/*
 * Pooled ring effect. play borrows from its own pool, reparents the instance under the battle,
 * applies a jittered position with -50 local z, and starts the clip. finishPlay, called at the
 * clip's last frame, hides the instance and pools it again.
 */
using UnityEngine;
using Toolkit;

public class EffectHealer_rings : EffectBase
{
	static EffectHeadler_ringsPool effectPool=new EffectHeadler_ringsPool();

	public static void play(Vector3 pos)
	{
		EffectHealer_rings effect = (EffectHealer_rings)effectPool.borrowObject	();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		// A draw of -90 shifts the effect by -9 on this axis.
		float moveX = NumEx.NextInt(-100, 100) / 10f;
		float moveY = NumEx.NextInt(-100, 100) / 10f;
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(moveX, moveY, -50);
		NGUITools.SetActive(effect.gameObject, true);
		effect.initAndPlay(effect.finishPlay);
	}

	public void finishPlay( object obj)
	{
		NGUITools.SetActive(((EffectHealer_rings)obj).gameObject, false);
		effectPool.returnObject((EffectHealer_rings)obj);
	}
	
}
