/*
 * Plain holder for code, desc and time, matching the first three fields of Resp.
 */
namespace NetEngine
{
	public class respHeader
	{
		public int code;
		public string desc;
		public long time;
	}
}
