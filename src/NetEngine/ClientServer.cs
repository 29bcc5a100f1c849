/*
 * Request and response message classes exchanged with the game server, grouped by feature: role,
 * friends, enemies, rankings, mail, payment, heartbeat and chat, activities and puzzles, and
 * matchmaking. Each Req_ class extends Req, and each Resp_ class outside the payment region
 * extends Resp; all of them add only public fields. Most replies wrap their payload in a field
 * named data, typed with the Data classes from DataActivity.cs and DataFriend.cs, or with
 * PlayerInfo from PlayerManager.cs. Players are addressed in three ways: by the userId string, by
 * the friend code string, or by the numeric uid.
 */
using UnityEngine;
using System;

namespace NetEngine
{
    /// <summary>
    /// Identifies the player by the userId string (PlayerInfo.userId) rather than by the numeric
    /// uid.
    /// </summary>
    public class Req_FindByUserId : Req
    {
        public string userId;//		玩家uid
    }

    //查找用户信息
    public class Resp_GetPlayerInfo : Resp
    {
        /// <summary>
        /// PlayerInfo.userData arrives here as a PlayerData object, while Req_RoleUpdate sends it
        /// back as a string.
        /// </summary>
        public PlayerInfo data;//		玩家信息
    }

    //注册角色
    public class Req_RoleRegistry : Req
    {
        public string userId;//			玩家uid
        public string nickname;//		玩家昵称
        public string face;//			玩家头像
    }

    //更新用户信息
    public class Req_RoleUpdate : Req
    {
        public string nickname;//		玩家昵称
        public string face;//			玩家头像
        public long matchValue;		//匹配值
        /// <summary>
        /// JSON text of a PlayerData, as produced by ToolFunc.playerDataToString.
        /// </summary>
        public string userData;  	//玩家数据gson对象
    }

    /// <summary>
    /// Has no fields of its own, only those that Resp declares.
    /// </summary>
    public class Resp_RoleUpdate : Resp
    {
    }


    //修改角色属性信息
    public class Req_RoleUpdateKVChip : Req
    {
        /// <summary>
        /// Matched to values by position, so keys[i] names the property set to values[i], and both
        /// arrays need the same length.
        /// </summary>
        public string[] keys;//:key1,key2,key3………
        public System.Object[] values;//:value1,value2,value3………
    }

    #region Friend
    public class Resp_FriendList : Resp
    {
        public DataFriendList data;
    }

    public class Resp_FriendApplyList : Resp
    {
        public DataFriendApplyList data;
    }

    //获取新的好友请求
    public class Resp_FriendRecommendList : Resp
    {
        public DataFriendRecommendList data;
    }

    public class Req_FriendApply : Req
    {
        /// <summary>
        /// Applying goes by the friend's code, while answering an apply or giving energy goes by
        /// the numeric friendUid.
        /// </summary>
        public string code;//		好友code 二维码内容
    }

    public class Req_RecommendApplyBatch : Req
    {
        public string[] codes;//		批量邮件好友请求 好友的Code
    }
    public class Resp_RecommendApplyBatch : Resp
    {
        /// <summary>
        /// Each entry carries a result number and the code it refers to, so results are matched
        /// back to the submitted codes by code.
        /// </summary>
        public DataRecommendApplyBatchList data;
    }

    public class Req_FriendAgreedApply : Req
    {
        public long friendUid;//	好友uid
        public bool isAgreed;//	是否同意好友                          
    }

    public class Req_FriendGiveEnergy : Req
    {
        public long friendUid;//	好友uid
    }

    public class Resp_FriendGiveEnergy : Resp
    {
        public DataFriendGiveEnergy data;
    }

    #endregion

    public class Req_AddEnemy : Req
    {
        public long enemyUid;//	仇敌UID
    }

    public class Resp_EnemyList : Resp
    {
        public DataEnemyList data;
    }

    #region rank
    public class Req_RankList : Req
    {
        public int rankType;//排行榜类别
    }

    public class Resp_RankListWorld : Resp
    {
        /// <summary>
        /// The world reply carries separate top and my arrays, whereas the friend reply below is a
        /// single DataRankList.
        /// </summary>
        public DataRankListWorld data;//		服务器返回玩家排名信息
    }

    public class Resp_RankListFriend : Resp
    {
        public DataRankList data;//		服务器返回玩家好友排名信息
    }
    #endregion

    public class Req_MailRead : Req
    {
        public long mid;//		邮件id
    }
    public class Req_MailDelete : Req
    {
        /// <summary>
        /// DataMail.mid is an int, so it widens to long when placed here.
        /// </summary>
        public long[] mids;//		需要删除的邮件id列表//	″mids″:
    }

    public class Req_UploadRank : Req
    {
        public int rankType;//		需要提交的类型
        public int point;//		提交的得分
    }

    #region Pay

    //请求支付返回
    public class Resp_DataPayInfo
    {
        /// <summary>
        /// The payment classes don't extend Resp, so status and message are their own fields here.
        /// </summary>
        public int status;//		0 成功 1 失败
        public string out_trade_no;//	请求返回的服务器订单id
        public string pay_info;//	json 支付请求返回结果
        public string message;//	如果失败返回 错误信息 成功返回成功
    }

    //查询订单返回
    public class Resp_DataQueryOrder
    {
        public int status;//		0 成功 1 失败
        public string message;//	如果失败返回 错误信息 成功返回成功
    }

    //订单退款返回
    public class Resp_DataRefundOrder
    {
        public int status;//		0 成功 1 失败
        public string out_trade_no;//	请求退款的订单id
        /// <summary>
        /// This is a string, so it must be parsed before any arithmetic on the amount.
        /// </summary>
        public string refund_fee;//	退款金额 以分为单位
        public string message;//	如果失败返回 错误信息 成功返回成功
    }

    //退款查询
    public class Resp_DataRefundQuery
    {
        public int status;//		0 成功 1 失败
        public string refund_status_0;//	退款状态 
        public string message;//	如果失败返回 错误信息 成功返回成功
    } 
    #endregion

    #region statistic
    /// <summary>
    /// Has no fields of its own; the Resp_Heart reply carries the inTime and world string arrays.
    /// </summary>
    public class Req_Heart : Req
    {

    }

    public class Resp_Heart : Resp
    {
        public DataHeart data;
    }

    public class Req_AddMarqueeMessage : Req
    {
        public string content;
    }

    public class Req_SendMessage : Req
    {
        public long receiveUid;
        public string content;
    } 
    #endregion

    #region Activity
    public class Resp_ActivityList : Resp
    {
        public DataActivityList data;
    }

    public class Req_ActivityInfo : Req
    {
        public int activityId;
    }

    public class Resp_PuzzleInfo : Resp
    {
        public DataPuzzleInfo data;
    }

    public class Req_UsePic : Req
    {
        public int activityId;//	活动Id
        public int picId;//	拼图Id
    }
    public class Resp_UsePic : Resp
    {
        public DataUsePic data;
    }

    public class Req_GivePic : Req
    {
        public int activityId;//	活动Id
        public long friendUid;//	朋友UID
        public int picId;//	拼图Id
    }

    public class Req_PublishPuzzleInfo : Req
    {
        public int activityId;//	活动Id
        public int picId;//	拼图Id
    }

    public class Req_PublishPuzzleList : Req
    {
        public int activityId;//	活动Id
    }
    public class Resp_PublishPuzzleList : Resp
    {
        public DataPublishPuzzleList data;//	发布的拼图（活动加入之后）
    }

    public class Req_PuzzleGive : Req
    {
        public int activityId;
        public long friendUid;//	好友UID
    }
    public class Resp_PuzzleGive : Resp
    {
        public DataPuzzleGive data;
    }

    public class Req_ActivityAward : Req
    {
        public int activityId;//	活动Id
    }

    public class Resp_ActivityAward : Resp
    {
        /// <summary>
        /// This DataAward is the shape that ToolFunc.IsHaveAward, GetAwardItems and PlayerAddAward
        /// read.
        /// </summary>
        public DataAward data;//	领取活动拼图对应得到的明细
    }

    public class Req_RandPic : Req
    {
        public int activityId;//: 活动Id
    }
    public class Resp_RandPic : Resp
    {
        public DataRandPic data;
    }

    public class Req_ActivityUploadPoint : Req
    {
        public int activityId;
        public int point;
    }
    public class Req_ActivityGetAward : Req
    {
        public int activityId;//		活动Id
        public int gradingId;//		分级Id , 可以自定义
    }
    #endregion

    #region Match
    public class Req_Match : Req
    {
        public int count;//: 2,	获取匹配的数量
        public long matchValue;//: 1200,	匹配值
        public int floatPercent;//: 100, 匹配-浮动百分比
        public bool isIncludeMyself;//: false	是否包含自己
    }

    public class Resp_Match : Resp
    {
        public DataMatchList data;
    }

    public class Req_MatchAwardGet : Req
    {
        /// <summary>
        /// A string that lines up with DataMatchAward.gradingName, rather than a numeric gradingId.
        /// </summary>
        public string gradingName;
    }
    #endregion
}
