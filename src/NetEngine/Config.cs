/*
 * Shared static settings: a server base address, language codes, and the version string that
 * RequestGameMsg puts into ver.
 */
namespace NetEngine
{
	public class Config
	{
		public Config ()
		{

		}

		public static string loginURL = "http://gameserver.example:8084/";
		public static string CN = "cn";
		public static string ZH = "zh";
		public static string EN = "en";
		public static string TW = "tw";
		public static string VER = "1.0.0";
	}
}
