/*
 * Plain data holders: an array wrapper around friend-apply entries, each with a uid and four
 * strings.
 */
namespace NetEngine
{
	public class DataFriendApplyList
	{
		public DataFriendApply[] arrayData;
	}

	public class DataFriendApply {
		public long friendUid;
		public string nickname;
		public string face;
		public string code;
		public string date;
	}
}
