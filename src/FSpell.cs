/*
 * Abstract unit that adds a public num count to SFUnit and nothing else.
 */
using UnityEngine;
using Toolkit;


public abstract class FSpell : SFUnit
{
	public int num;
}
