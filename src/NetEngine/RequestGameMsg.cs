/*
 * Envelope sent with each game request. It records version plus language, the player's uid, the
 * local time and an empty sign around a Req payload.
 */
namespace NetEngine
{
	public class RequestGameMsg
	{
		public string ver;
		public long uid;
		public long time;
		public string sign;
		public Req data;

		public RequestGameMsg (Req req) {
			// Produces values such as "1.0.0_cn" or "1.0.0_en".
			this.ver = Config.VER + "_" + GetLanguage ();
			this.data = req;
			// uid stays 0 until PlayerManager has SelfInfo.
			if (PlayerManager.Instance.SelfInfo != null) {
				this.uid = PlayerManager.Instance.SelfInfo.uid;
			} else {
				this.uid = 0;
			}
			this.time = DateTimeUtils.ConvertDataTime_To_Long(System.DateTime.Now);
			sign = string.Empty;
		}

		/// <summary>
		/// Returns only the Chinese or English code; the other Config codes are not chosen here.
		/// </summary>
		private string GetLanguage ()
		{
			if (gungame.StrData.IsChinese ()) {
				return Config.CN;
			}

			return Config.EN;
		}
	}
}
