/*
 * Collects class identifier tags into one static set and answers membership checks on that set
 * through withIn.
 */
using System;
using Toolkit;
using Database;

namespace Database
{
	//for bean map:
	public class GBean
	{
		/// <summary>
		/// The first ten entries come from the _CID constants of Achievement through
		/// BillingPackages, and the rest are literal tags. Because _CID is const, its value is
		/// fixed at compile time, so building this set runs none of those classes' static
		/// initializers.
		/// </summary>
		public static NewSet CMD = NewSet.create()
			.Add(Achievement._CID)
			.Add(Achievements._CID)
			.Add(AllianceBadge._CID)
			.Add(AllianceBadges._CID)
			.Add(AlliancePortal._CID)
			.Add(AlliancePortals._CID)
			.Add(Animation._CID)
			.Add(Animations._CID)
			.Add(BillingPackage._CID)
			.Add(BillingPackages._CID)
			.Add(-1366001964)
			.Add(-704546335)
			.Add(-366099790)
			.Add(603612191)
			.Add(-726803703)
			.Add(-1056078198)
			.Add(2026542873)
			.Add(-1601680262)
			.Add(2126029)
			.Add(65907014)
			.Add(2072749489)
			.Add(-169275166)
			.Add(1107057690)
			.Add(-40949863)
			.Add(70390)
			.Add(2182205)
			.Add(2135814083)
			.Add(1785727248)
			.Add(-1373199942)
			.Add(380474873)
			.Add(69615499)
			.Add(-2136886712)
			.Add(2249383)
			.Add(69730988)
			.Add(-1364000922)
			.Add(665644493)
			.Add(-2013595014)
			.Add(2003064121)
			.Add(-1560864404)
			.Add(-1142156153)
			.Add(-778965474)
			.Add(1621874197)
			.Add(78529)
			.Add(2434514)
			.Add(426579631)
			.Add(339066788)
			.Add(1902664168)
			.Add(-1146952821)
			.Add(23504393)
			.Add(728636298)
			.Add(-276420562)
			.Add(-220186777)
			.Add(1764144620)
			.Add(20897285)
			.Add(-1819473015)
			.Add(-569088502)
			.Add(80089352)
			.Add(-1812197269)
			.Add(2603341)
			.Add(80703686)
			.Add(1825353817)
			.Add(751393594)
			.Add(2615117)
			.Add(81068742);

		/// <summary>
		/// Returns true only when tag is in CMD. For example, withIn(Achievement._CID) is true, and
		/// any tag not added above gives false.
		/// </summary>
		public static bool withIn(int tag)
		{
			return CMD.Contains(tag);
		}
	}
}
