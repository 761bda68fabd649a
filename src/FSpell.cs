using UnityEngine;
using Toolkit;
using UIManager;


public abstract class FSpell : SFUnit
{
	/// <summary>
	/// Count held by a spell unit.
	/// </summary>
	public int num;
}
