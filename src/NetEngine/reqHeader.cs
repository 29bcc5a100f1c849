/*
 * Plain holder for uid, sign and time, the same values RequestGameMsg carries at its top level.
 */
namespace NetEngine
{
	public class reqHeader
	{
		public long uid;
		public string sign;
		public long time;
	}
}
