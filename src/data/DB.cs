/*
 * Holds DB, whose static ClearAll method has an empty body and does nothing.
 */
namespace data
{
	public class DB
	{
		public static void ClearAll()
		{
		}
	}
}
