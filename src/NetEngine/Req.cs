/*
 * Empty base type for request payloads. It is sent as-is by calls that need no fields, and it is
 * the declared type of RequestGameMsg.data.
 */
namespace NetEngine
{
	public class Req
	{
		public Req ()
		{
		}
	}
}
