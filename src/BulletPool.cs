/*
 * Pools FBullet components cloned from fight/bullet and attached under the battle object;
 * resetObject returns them unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BulletPool : AbstractObjectPool<FBullet>
{
	public BulletPool()
	{
	}

	public override FBullet createObject()
	{
		GameObject go = Utl.cloneRes("fight/bullet");
		// Reparenting keeps the world transform, so local scale and rotation are reset to keep the
		// bullet at prefab size and unrotated.
		go.transform.parent = SCfg.self.battle.transform;
		go.transform.localScale = Vector3.one;

		go.transform.localEulerAngles = Vector3.zero;

		FBullet bullet = go.GetComponent<FBullet>();
		return bullet;
	}

	public override FBullet resetObject(FBullet t)
	{
		return t;
	}
}
