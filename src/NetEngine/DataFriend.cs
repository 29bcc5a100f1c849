using UnityEngine;

namespace NetEngine
{
	//新的好友请求
	public class DataFriendRecommendList
	{
		/// <summary>
		/// Entries are filled from the server reply; a null or empty array means no
		/// recommendations.
		/// </summary>
		public DataFriendRecommend[] arrayData;//	推荐好友列表
	}
	public class DataFriendRecommend
	{
		public long uid;//		推荐好友uid
		public string nickname;//	推荐好友昵称
		public string face;//		推荐好友头像
		public string code;//		推荐好友唯一标识
		/// <summary>
		/// Not among the commented server fields; read it as client-side state marking that a
		/// request was already sent to this recommendation.
		/// </summary>
		public bool isSendCode;
	}
	public class DataRecommendApplyBatchList{
		public DataRecommendApplyBatch[] arrayData;
	}
	public class DataRecommendApplyBatch{
		/// <summary>
		/// Result codes per the existing comment: 0 sent, 1 already friends, 2 mail send failed.
		/// </summary>
		public int result;//		0:申请发送成功 1：已经是好友 2：邮件发送失败
		public string code;//	所申请的code
	}
	public class DataFriendGiveEnergy
	{
		public int energyCount;//		每日可赠送体力值上限
		/// <summary>
		/// One entry per friend slot: 1 means energy was given today, 0 not yet.
		/// </summary>
		public int[] giveStatus;//	赠送状态 1：已赠送 0：未赠送
	}
	public class DataEnemyList
	{
		public DataEnemy[] arrayData;//	仇敌列表
    }
	public class DataEnemy
	{
		public long uid;//		仇敌唯一uid
		public string nickname;//	仇敌昵称
		public string face;//		仇敌头像
		public string code;//		仇敌唯一标识
		public int count;//		仇敌杀死我的数量
	}

	public class DataRankList
	{
		public DataRank[] arrayData;//	排行榜
	}

	public class DataRank
	{
		public int rank;//		排名
		public long uid;//		用户UID
		public string nickname;//	昵称
		public string face;//		头像
		public string code;//		唯一标识
		public int point;//		上传分数
		public int point_ext;//	上传的次要分数
	}

    public class DataMailList
    {
        public DataMail[] arrayData;// 	邮件列表数组
    }

    public class DataMail
    {
        public int mid;//			邮件id
        public string title;//		邮件标题
        public string content;//		邮件内容
        public long sendUid;//		发送者uid
        public int status;//			邮件状态 1 已读  0 未读
        public string sendNickname;//	发送名字
        /// <summary>
        /// Kept as the server's text timestamp, shown in the existing comment; it is never parsed
        /// here.
        /// </summary>
        public string createtime;//	创建时间		//	2016-07-09 14:57:48
        public int drawId;//			附件吗
        public DataAward drawInfo;//	奖励信息详情
        /// <summary>
        /// Not among the commented server fields; read it as client-side state marking that the
        /// attachment was claimed.
        /// </summary>
        public bool isGet;
    }

    #region statistic
    public class DataRankListWorld
    {
        /// <summary>
        /// The world reply splits the top list from the player's own entry, so each side may be
        /// empty on its own.
        /// </summary>
        public DataRank[] top;//	世界排行榜
        public DataRank[] my;//	我的排名
    }

    public class DataHeart
    {
        public string[] inTime;
        public string[] world;
    } 
    #endregion
}
