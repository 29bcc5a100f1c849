/*
 * Pairs a respHeader with a body string; both are public fields with no logic.
 */
namespace NetEngine
{
	public class ResponseMsg
	{
		public respHeader header;
		public string body;
	}
}
