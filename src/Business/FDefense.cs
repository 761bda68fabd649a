/*
 * Defending side, with its units kept in lists by kind. It counts as alive while any non-wall
 * building in buildings is alive.
 */
using UnityEngine;
using Toolkit;


namespace Business
{
	public class FDefense : FBaseUser
	{
		public NewList buildings = new NewList();
		public NewList traps = new NewList();
		public NewList obstacles = new NewList();
		public NewList decos = new NewList();	
		public NewList characters = new NewList();	
		public NewList spells = new NewList();
		public override bool isLived()
		{
			// Walls never keep the defense alive.
			foreach (SBuilding b in buildings)
			{
				if (!b.isWall && b.isLived)
				{
					return true;
				}
			}
			return false;
		}
	}
}
