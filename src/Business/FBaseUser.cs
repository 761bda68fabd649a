/*
 * Abstract base for one battle side. It holds the owning battle, an id, a name, a level,
 * experience and three resource amounts as plain get/set properties. Subclasses supply isLived,
 * which reports whether the side can still fight.
 */
using UnityEngine;


namespace Business
{
	public abstract class FBaseUser
	{
		/// <summary>
		/// FBattle.isFinish and FBattle.someOneDead call this on both sides, and a false result
		/// lets the battle end.
		/// </summary>
		public abstract bool isLived();

		#region 属性

		private FBattle _battle;

		public FBattle battle
		{
			get { return _battle; }
			set { _battle = value; }
		}

		private int _id;

		public int id
		{
			get { return  _id; }
			set { _id = value; }
		}

		private string _uuid;

		private string uuid
		{
			get { return  _uuid; }
			set { _uuid = value; }
		}

		private string _name;

		public string name
		{
			get { return  _name; }
			set { _name = value; }
		}

		private int _lvl;

		public int lvl
		{
			get { return  _lvl; }
			set { _lvl = value; }
		}

		private int _exp;

		public int exp
		{
			get { return  _exp; }
			set { _exp = value; }
		}

		private int _gold;

		public int gold
		{
			get { return  _gold; }
			set { _gold = value; }
		}

		private int _elixir;

		public int elixir
		{
			get { return  _elixir; }
			set { _elixir = value; }
		}

		private int _darkElixir;

		public int darkElixir
		{
			get { return  _darkElixir; }
			set { _darkElixir = value; }
		}
		#endregion
	}
}
