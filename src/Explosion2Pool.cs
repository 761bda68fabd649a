/*
 * Pools MovieClipBehaviour components: createObject clones the fight/Explosion_2 resource, and
 * resetObject returns the object unchanged.
 */
using UnityEngine;

public class Explosion2Pool : AbstractObjectPool<MovieClipBehaviour>
{
	public Explosion2Pool()
	{
	}

	public override MovieClipBehaviour createObject()
	{
		GameObject go = Utl.cloneRes("fight/Explosion_2");
		return go.GetComponent<MovieClipBehaviour>();
	}

	public override MovieClipBehaviour resetObject(MovieClipBehaviour t)
	{
		return t;
	}
}
