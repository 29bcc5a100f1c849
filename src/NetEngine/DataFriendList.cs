/*
 * Plain data holders: an array wrapper around friend entries, each with a uid, giveStatus and
 * strings.
 */
namespace NetEngine
{
	public class DataFriendList
	{
		public DataFriend[] arrayData;
	}

	public class DataFriend
	{
		public long uid;
		public int giveStatus;
		public string nickname;
		public string face;
		public string code;
	}
}
