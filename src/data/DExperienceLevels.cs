/*
 * Decodes experience level rows from the "experience_levels" blob once and indexes them by ID,
 * treating each ID as the level number.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DExperienceLevels : SystemDataEntity
	{

		private static Database.ExperienceLevels _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.ExperienceLevels data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("experience_levels");
			_data = Database.ExperienceLevels.readInstance(new Toolkit.B2Input(d));
			foreach (Database.ExperienceLevel one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		public static Database.ExperienceLevel getById(int key)
		{
			data();
			return (Database.ExperienceLevel)_map[key];
		}

		/// <summary>
		/// Level 5 looks up ID 6; past the top level this returns null.
		/// </summary>
		public static Database.ExperienceLevel getNextLvl(int lvl)
		{
			Database.ExperienceLevel elvl = getById(lvl + 1);
			return elvl;
		}

		/// <summary>
		/// Keeps the row with the largest ID, taking the later row on ties because of &lt;=. With
		/// no rows it returns the ID 1 lookup, which is then null.
		/// </summary>
		public static Database.ExperienceLevel getMaxLvl()
		{
			int max = 0;
			Database.ExperienceLevel one = getById(1);
			foreach (Database.ExperienceLevel oneO in data().datas)
			{
				if (max <= oneO.ID) {
					one = oneO;
					max = oneO.ID;
				}
			}
			return one;
		}
	}
}
