using UnityEngine;

namespace NetEngine
{
    //活动列表
    public class DataActivityList
    {
        public DataActivity[] arrayData;//	活动列表
    }

    public class DataActivity
    {
        public int activityId;//		活动ID
        /// <summary>
        /// Type and subtype are free strings from the server, so compare them exactly as sent.
        /// </summary>
        public string type;//		活动类型
        public string subType;//		活动子类
        public string openTime;//		活动开始时间
        public string closeTime;//	活动结束时间
        public string img;//			图片路径
        public string name;//			活动名称
        public string info;//			活动描述
        public bool startShow;//		是否开放
        public string clickLink;//	点击跳转到哪	
        /// <summary>
        /// Progress fields: completeCount and awardCount count towards awardMax.
        /// </summary>
        public int awardMax;//		礼包最高分
        public int completeCount;//	完成数量
        public int awardCount;//		领取数量
        public int point;//			分数
    }

    //领取礼包返回
    public class DataAward
    {
        public int gold;//		金币数量
        public int energy;//		体力数量
        /// <summary>
        /// May be null; ToolFunc.IsHaveAward counts any non-null array, even an empty one, as an
        /// award.
        /// </summary>
        public DataAwardItem[] awardItems;//	道具info
    }

    public class DataAwardItem
    {
        public int itemNum;//		道具数量
        public int itemId;//		道具编号
    }

    #region puzzle
    public class DataPuzzleInfo
    {
        public int awardCount;//	拼图领取次数
        public int completeCount;//		拼图完成次数
        public int completeCountUp;//		完成上限次数
        /// <summary>
        /// Both times arrive as long numbers; their unit is set by the server.
        /// </summary>
        public long overTime;//		拼图截止到几月几号时间
        public long publishTime;//		玩家可发表拼图时间
        /// <summary>
        /// Puzzle piece ids; usePics lists the ones already spent, a subset of havePics.
        /// </summary>
        public int[] havePics;//		持有拼图id列表
        public int[] usePics;//		已用拼图id列表
        public DataPuzzleGift[] gift;// 	Gift列表
    }

    public class DataPuzzleGift
    {
        public int id;// 		赠送记录id
        public long friendUid;//	收到来自朋友uid
        public string face;//		朋友头像
        public string nickname;//		朋友名称
        public bool status;//		状态
        public int picId;//		赠送的拼图id
        /// <summary>
        /// Unlike DataActivity.code fields elsewhere, this code is an int piece number, not a
        /// player code string.
        /// </summary>
        public int code;//			赠送的拼图号码 ,
        public string createTime;//	赠送时间(2015-08-15 )
    }

    public class DataPublishPuzzleList
    {
        public int awardGold;//	发布活动的拼图可获取的金币量
        public DataPublishPuzzleListItem[] friendGiveInfos;// 	好友们对该活动的赠送
    }

    public class DataPublishPuzzleListItem
    {
        public long reqUid;//			谁送
        public string reqNickname;//		谁送
        public string face;//			谁送头像
        public int pic;//				送的拼图id
        public int count;//				送几块
    }

    public class DataUsePic
    {
        /// <summary>
        /// One flag covers both outcomes, apply or combine; check isPuzzleComplete to tell them
        /// apart.
        /// </summary>
        public bool usePicResult;// 	是否申请还是合成的标志
        public bool isPuzzleComplete;//	是否已经合成
    }

    public class DataPuzzleGive
    {
        public int gold;//		金币
    } 
    #endregion

    //随机到一张拼图
    public class DataRandPic
    {
        public int id;//	拼图id
        public string img;//		图片地址
    }

    public class DataTopGroupRankList
    {
        /// <summary>
        /// Same shape as the world rank reply: "my" holds the player's own rows, "top" the leaders.
        /// </summary>
        public DataTopGroupRank[] my;//	我自己的拼图数量排名
        public DataTopGroupRank[] top;//	拼图数量排名
    }

    public class DataTopGroupRank
    {
        public long uid;//		用户UID
        public string code;//		code
        public string nickname;//	昵称
        public string face;//		头像
        public int point;//		上传分数
        public int point_ext;//	上传的次要分数
        public int rank;//		排名
    }

    //任务系统
    public class DataActivityMissionList
    {
        public DataActivityMission[] arrayData;// 任务数组
    }

    public class DataActivityMission
    {
        /// <summary>
        /// gradingId is what Req_ActivityGetAward sends back to claim this tier.
        /// </summary>
        public int gradingId;//		分级ID
        public int value;//			上传分数
        public int drawId;//		奖励ID
        public bool isGet;//		是否领取
        public DataAward drawInfo;//	奖励信息
    }

    #region UMatch
    //匹配信息
    public class DataMatchList
    {
        public DataMatch[] arrayData;
    }

    public class DataMatch
    {
        /// <summary>
        /// The server sends both a numeric uid and a string userId for the same player.
        /// </summary>
        public long uid;		//	好友UID = 1;
        public string userId;	//	好友UID = 1;
        public string code;		//	好友唯一标识 = 2;
        public string nickname;	//	好友昵称 = 3;
        public string face;		//	好友头像 = 4;
        public int matchValue;  //  匹配值 = 5;
        /// <summary>
        /// tmpItem is the vehicle the opponent used last.
        /// </summary>
        public int tmpItem;		//	玩家上次使用的战车 = 6;
    }

    //匹配奖励
    public class DataMatchAwardInfo
    {
        public string seasonName;		//	赛季名
        public string maxGradingName;	//	最高分级名
        /// <summary>
        /// Points needed for the highest grading this season.
        /// </summary>
        public int maxGradingPoint;		//	最高分级对应的积分
        public DataMatchAward[] roleGradingsAwards;//	奖励信息

    }

    public class DataMatchAward
    {
        public string gradingName;
        /// <summary>
        /// gradingName is the key that Req_MatchAwardGet sends to claim this award.
        /// </summary>
        public bool isGetAward;
        public DataAward awardInfo;
    }
    #endregion
}
