/*
 * Response envelope decoded from JSON. code 0 means success, time feeds DateTimeUtils, and data is
 * handed to callbacks as text.
 */
using Newtonsoft.Json.Linq;
namespace NetEngine
{
	public class Resp
	{
		public int code;
		public string desc;
		public long time;
		public JObject data;
	}
}
