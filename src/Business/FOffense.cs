/*
 * Attacking side. characters counts troops still to deploy and runCharacters holds deployed ones.
 * The side is alive while either kind remains.
 */
using UnityEngine;
using Toolkit;


namespace Business
{
	public class FOffense : FBaseUser
	{
		public int characters = 0;
		public NewList spells = new NewList();
		public NewList runCharacters = new NewList();
		public NewList usedSpells = new NewList();
		public override bool isLived()
		{
			if (characters > 0)
			{
				return true;
			}
			foreach (SFCharacter character in runCharacters)
			{
				if (character.isLived)
				{
					return true;
				}
			}
			return false;
		}

	}
}
