/*
 * Loads billing package rows from the "billing_packages" blob on first use, indexes them by ID,
 * and selects the enabled packages for a payment channel.
 */
using System;
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DBillingPackages : SystemDataEntity
	{

		private static Database.BillingPackages _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.BillingPackages data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("billing_packages");
			_data = Database.BillingPackages.readInstance(new Toolkit.B2Input(d));
			foreach (Database.BillingPackage one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		public static ArrayList getLstByChannel(String cannel)
		{
			ArrayList arr = new ArrayList();
			// Null, the empty string and exactly lowercase "none" all fall back to "mi". This test
			// is case-sensitive, while the match on qudao below ignores case.
			cannel = cannel == null || "none".Equals(cannel) || String.Empty.Equals(cannel) ? "mi" : cannel;
			foreach (Database.BillingPackage one in data().datas)
			{
				// Disabled packages are left out even when their channel matches.
				if (!one.Disabled && one.qudao.Equals(cannel, StringComparison.OrdinalIgnoreCase))
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		public static Database.BillingPackage getById(int key)
		{
			data();
			return (Database.BillingPackage)_map[key];
		}

	}
}
