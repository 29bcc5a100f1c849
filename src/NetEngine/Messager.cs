/*
 * A scene-independent singleton component that queues game requests and dispatches their results.
 * Request methods build a RequestGameMsg, and StartGameWWW or AddGameNet stores a NetGameRequest
 * in gameNewList. Each frame Update moves new entries into gameMessageList, polls each entry's
 * net.isDone, starts its EndLoginNet coroutine once it is done, and then removes it. Keeping
 * separate new and remove lists means callbacks or retries that add requests never change
 * gameMessageList while it is being iterated. A request that fails goes back in through
 * AddGameNet.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NetEngine
{
	public class Messager : MonoBehaviour
	{
		public static Messager Instance;
		/// <summary>
		/// Requests that are waiting for their Net to finish.
		/// </summary>
		static List<NetGameRequest> gameMessageList = new List<NetGameRequest>();
		/// <summary>
		/// Requests added since the last frame; they are merged into gameMessageList at the start
		/// of the next update.
		/// </summary>
		static List<NetGameRequest> gameNewList = new List<NetGameRequest>();
		/// <summary>
		/// Finished requests collected during the scan and removed after it, so loop indices stay
		/// valid.
		/// </summary>
		static List<NetGameRequest> gameRemoveList = new List<NetGameRequest>();
		/// <summary>
		/// Runs once, before the first use of Messager; the static lists above are already
		/// initialized by then. It creates the hosting GameObject and keeps it across scene loads
		/// so Update keeps running.
		/// </summary>
		static Messager()
		{
			if (Messager.Instance == null) {
				GameObject go = new GameObject ("Messager");
				DontDestroyOnLoad (go);
				Messager.Instance = go.AddComponent<Messager> ();
			}
		}

		public void Awake() {

		}

		/// <summary>
		/// Unity calls this every frame, so finished requests are handled at most one frame after
		/// their Net completes.
		/// </summary>
		void Update(){
			UpdateGameMessager ();
		}

		public void UpdateGameMessager() {
			// Merging first lets requests queued by earlier callbacks be polled in this same pass.
			if (gameNewList.Count != 0) {
				for (int i = 0; i < gameNewList.Count; i++) {
					gameMessageList.Add (gameNewList [i]);
				}
				gameNewList.Clear ();
			}

			if (gameMessageList.Count == 0) {
				return;
			}

			for (int i = 0; i < gameMessageList.Count; i++) {
				// Entries whose net is still running stay in the list for the next frame.
				if (gameMessageList [i].net != null && gameMessageList[i].net.isDone) {
					gameRemoveList.Add (gameMessageList[i]);
					// StartCoroutine runs EndLoginNet up to its first yield right away, so success
					// and failure callbacks fire inside this loop. Any new request they start goes
					// into gameNewList, not the list being scanned.
					StartCoroutine(gameMessageList[i].EndLoginNet());
				}
			}

			// Removing each finished entry in this frame means it is dispatched only once, even if
			// its coroutine later re-queues it for a retry.
			if (gameRemoveList.Count > 0) {
				for (int i = 0; i < gameRemoveList.Count; i++) {
					gameMessageList.Remove (gameRemoveList [i]);
				}
				gameRemoveList.Clear ();
			}
		}


		/// <summary>
		/// Used by NetGameRequest to retry: it builds a fresh Net from the same stored
		/// RequestGameMsg and queues the same object, which keeps its callbacks and retryCount.
		/// </summary>
		public void AddGameNet(string _url, NetGameRequest nr)
		{
			nr.net = NetworkFunc.GetNetGameMsg (_url, nr.msgGame);
			gameNewList.Add (nr);
		}


		/// <summary>
		/// Common entry for every call below. It records the endpoint path, message, callbacks and
		/// loading flag in a new NetGameRequest and queues it for the next Update. EndLoginNet
		/// prefers the game callbacks over the heart callbacks, so normal calls pass only the game
		/// pair.
		/// </summary>
		public void StartGameWWW (string _url, RequestGameMsg msg, bool isShowLoading, DelegateGameDataSuccessCallBack onGameSuccess, DelegateGameDataFailCallBack onGameFail, DelegateHeartDataSuccessCallBack onHeartSuccess, DelegateHeartDataFailCallBack onHeartFail ) {

			if (isShowLoading) {
				// The loading indicator is hidden later in EndLoginNet, on success or after the
				// last retry fails.
				LoadingManager.instance.ShowLoading ();
			}

			NetGameRequest nr = new NetGameRequest ();
			nr.url = _url;
			// The Net is created here at queue time, and Update only polls it.
			nr.net = NetworkFunc.GetNetGameMsg (_url, msg);
			nr.onGameSuccess = onGameSuccess;
			nr.onGameFail = onGameFail;
			nr.onHeartSuccess = onHeartSuccess;
			nr.onHeartFail = onHeartFail;
			nr.msgGame = msg;
			nr.isShowLoading = isShowLoading;

			gameNewList.Add (nr);
		}

		/// <summary>
		/// Runs without a loading indicator and uses only the heart callbacks. With onFail null, a
		/// nonzero server code shows a warning instead.
		/// </summary>
		public void Heart(DelegateHeartDataSuccessCallBack onSuccess, DelegateHeartDataFailCallBack onFail = null) {
			Req_Heart rf = new Req_Heart ();
			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("msg/heartbeat", msg, false, null, null, onSuccess, onFail);
		}

		/// <summary>
		/// Sends the given userId, and success returns the server data as a JSON string.
		/// </summary>
		public void FindByUserId(string _userId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_FindByUserId rf = new Req_FindByUserId ();
			rf.userId = _userId;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("role/findByUserId", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends userId, nickname and face exactly as given, with no checks here.
		/// </summary>
		public void RoleRegistry(string _userId, string _nickname, string _face,DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_RoleRegistry rf = new Req_RoleRegistry ();
			rf.userId = _userId;
			rf.nickname = _nickname;
			rf.face = _face;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("role/registry", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Reads fields from _info, so _info must not be null. userData is turned into a string by
		/// ToolFunc before it is sent.
		/// </summary>
		public void UpdatePlayerInfo(PlayerInfo _info, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_RoleUpdate rf = new Req_RoleUpdate ();
			rf.nickname = _info.nickname;
			rf.face = _info.face;
			rf.matchValue = _info.matchValue;
            // The payload carries userData as text rather than as an object.
            rf.userData = ToolFunc.playerDataToString(_info.userData);

			RequestGameMsg msg = new RequestGameMsg(rf);

			StartGameWWW ("role/update", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// _keys and _values are sent as parallel arrays exactly as given; their lengths are not
		/// checked here.
		/// </summary>
		public void RoleUploadKVChip(string[] _keys, object[] _values, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_RoleUpdateKVChip rf = new Req_RoleUpdateKVChip ();
			rf.keys = _keys;
			rf.values = _values;
			RequestGameMsg msg = new RequestGameMsg(rf);

			StartGameWWW ("role/uploadKVChip", msg, true, onSuccess, onFail, null, null);
		}


		/// <summary>
		/// A plain Req carries no fields, so the server can only tell the player apart by the uid
		/// in RequestGameMsg.
		/// </summary>
		public void FriendList(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/list", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Same empty payload as FriendList, sent to a different path.
		/// </summary>
		public void FriendApplyList(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/applyList", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends the uid and the agree flag unchanged. onFail has no default, so callers must pass
		/// it, though they may pass null.
		/// </summary>
		public void FriendAgreedApply(long _friendUid, bool _isAgreed, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_FriendAgreedApply rf = new Req_FriendAgreedApply ();

			rf.friendUid = _friendUid;
			rf.isAgreed = _isAgreed;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/agreedApply", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends a single code; FriendRecommendApplyBatch sends many in one request.
		/// </summary>
		public void FriendApply(string _code, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_FriendApply rf = new Req_FriendApply ();

			rf.code = _code;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/apply", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Empty payload; only the path differs from FriendRecommendRefresh.
		/// </summary>
		public void FriendRecommendList(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/recommendList", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Empty payload sent to the refresh path.
		/// </summary>
		public void FriendRecommendRefresh(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/recommendRefresh", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// The codes array is sent as given, and an empty array still produces a request.
		/// </summary>
		public void FriendRecommendApplyBatch(string[] _codes, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_RecommendApplyBatch rf = new Req_RecommendApplyBatch ();

			rf.codes = _codes;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/recommendApplyBatch", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends one friend uid; FriendGiveEnergyBatch sends no uid at all.
		/// </summary>
		public void FriendGiveEnergy(long _friendUid, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_FriendGiveEnergy rf = new Req_FriendGiveEnergy ();

			rf.friendUid = _friendUid;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/giveEnergy", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Empty payload, so the server chooses the targets.
		/// </summary>
		public void FriendGiveEnergyBatch(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/giveEnergyBatch", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Empty payload; the result comes back through onSuccess as JSON text.
		/// </summary>
		public void EnemyList(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("enemy/enemyList", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends one enemy uid.
		/// </summary>
		public void AddEnemy(long _enemyUid, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_AddEnemy rf = new Req_AddEnemy ();

			rf.enemyUid = _enemyUid;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("enemy/addEnemy", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends the rank type number unchanged to the rank/rankList path.
		/// </summary>
		public void RankList(int _type, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_RankList rf = new Req_RankList ();

			rf.rankType = _type;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("rank/rankList", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends rankType and point unchanged, with no range check here.
		/// </summary>
		public void UploadRank(int _rankType, int _point, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_UploadRank rf = new Req_UploadRank ();

			rf.rankType = _rankType;
			rf.point = _point;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("rank/uploadRank", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Uses the same Req_RankList payload as RankList, but posts to the friend/rank path.
		/// </summary>
		public void FriendRankList(int _type, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_RankList rf = new Req_RankList ();

			rf.rankType = _type;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("friend/rank", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Empty payload, and onFail defaults to null.
		/// </summary>
		public void MailList(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("mail/list", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends one mail id; MailGetAttachment reuses this payload type.
		/// </summary>
		public void MailRead(long _mid, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_MailRead rf = new Req_MailRead ();

			rf.mid = _mid;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("mail/read", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Same Req_MailRead payload as MailRead, posted to the attachment path.
		/// </summary>
		public void MailGetAttachment(long _mid, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_MailRead rf = new Req_MailRead ();

			rf.mid = _mid;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("mail/getAttachment", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Several mail ids go in one request, sent as given.
		/// </summary>
		public void MailDelete(long[] _mids, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_MailDelete rf = new Req_MailDelete ();

			rf.mids = _mids;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("mail/del", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends the text unchanged as content.
		/// </summary>
		public void AddMarqueeMessage(string _msg, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_AddMarqueeMessage rf = new Req_AddMarqueeMessage ();

			rf.content = _msg;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("msg/addMarqueeMessage", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends receiver uid and content, and a failure goes to onFail when it is given.
		/// </summary>
		public void SendMessage(long _receiveUid, string _msg, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_SendMessage rf = new Req_SendMessage ();

			rf.receiveUid = _receiveUid;
			rf.content = _msg;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("msg/sendMessage", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Empty payload.
		/// </summary>
		public void ActivityList(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/list", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Posts to activity/puzzleInfo. The same Req_ActivityInfo payload is reused by the
		/// topGrading and targetComplete info calls.
		/// </summary>
		public void ActivityInfo(int _activityId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_ActivityInfo rf = new Req_ActivityInfo ();

			rf.activityId = _activityId;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/puzzleInfo", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends activity and pic ids unchanged.
		/// </summary>
		public void UsePic(int _activityId, int _picId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_UsePic rf = new Req_UsePic ();

			rf.activityId = _activityId;
			rf.picId = _picId;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/usePic", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends activity id, friend uid and pic id to activity/giftPuzzle.
		/// </summary>
		public void GivePic(int _activityId, long _friendUid, int _picId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_GivePic rf = new Req_GivePic ();

			rf.activityId = _activityId;
			rf.friendUid = _friendUid;
			rf.picId = _picId;
			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/giftPuzzle", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends activity and pic ids to activity/publishPuzzleInfo.
		/// </summary>
		public void PublishPuzzleInfo(int _activityId, int _picId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_PublishPuzzleInfo rf = new Req_PublishPuzzleInfo ();

			rf.activityId = _activityId;
			rf.picId = _picId;
			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/publishPuzzleInfo", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends only the activity id, to activity/puzzleGiveInfo.
		/// </summary>
		public void PublishPuzzleList(int _activityId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_PublishPuzzleList rf = new Req_PublishPuzzleList ();

			rf.activityId = _activityId;
			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/puzzleGiveInfo", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends activity id and friend uid to activity/puzzleGive.
		/// </summary>
		public void PuzzleGive(int _activityId, long _friendUid, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_PuzzleGive rf = new Req_PuzzleGive ();
		
			rf.activityId = _activityId;
			rf.friendUid = _friendUid;
			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/puzzleGive", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends only the activity id, to activity/award.
		/// </summary>
		public void ActivityAward(int _activityId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_ActivityAward rf = new Req_ActivityAward ();

			rf.activityId = _activityId;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/award", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends only the activity id, to activity/randPic.
		/// </summary>
		public void RandPic(int _activityId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_RandPic rf = new Req_RandPic ();

			rf.activityId = _activityId;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("activity/randPic", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Reuses Req_ActivityInfo and posts to the topGrading ranking path.
		/// </summary>
		public void ActivityTopGradingRankList(int _activityId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_ActivityInfo rf = new Req_ActivityInfo ();

			rf.activityId = _activityId;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("topGrading/rankList", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Shares Req_ActivityUploadPoint with ActivityTargetCompleteUploadPoint; only the path
		/// differs.
		/// </summary>
		public void ActivityTopGradingUploadPoint(int _activityId, int _point, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_ActivityUploadPoint rf = new Req_ActivityUploadPoint ();

			rf.activityId = _activityId;
			rf.point = _point;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("topGrading/uploadPoint", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Reuses Req_ActivityInfo for the targetComplete award info path.
		/// </summary>
		public void ActivityTargetCompleteAwardInfo(int _activityId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_ActivityInfo rf = new Req_ActivityInfo ();

			rf.activityId = _activityId;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("targetComplete/awardInfo", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Same payload as ActivityTopGradingUploadPoint, posted to the targetComplete path.
		/// </summary>
		public void ActivityTargetCompleteUploadPoint(int _activityId, int _point, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_ActivityUploadPoint rf = new Req_ActivityUploadPoint ();

			rf.activityId = _activityId;
			rf.point = _point;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("targetComplete/uploadPoint", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends activity id and grading id.
		/// </summary>
		public void ActivityTargetCompleteGetAward(int _activityId, int _gradingId, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_ActivityGetAward rf = new Req_ActivityGetAward ();

			rf.activityId = _activityId;
			rf.gradingId = _gradingId;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("targetComplete/getAward", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends count, matchValue, floatPercent and isIncludeMyself unchanged; nothing is
		/// validated here.
		/// </summary>
		public void Match(int _count, long _matchValue, int _floatPercent, bool _isIncludeMyself, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req_Match rf = new Req_Match ();

			rf.count = _count;
			rf.matchValue = _matchValue;
			rf.floatPercent = _floatPercent;
			rf.isIncludeMyself = _isIncludeMyself;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("match/match", msg, true, onSuccess, onFail, null, null);
		}


		/// <summary>
		/// Empty payload, posted to a ladder path.
		/// </summary>
		public void MatchAwardInfo(DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail = null) {
			Req rf = new Req ();

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("ladder/awardInfo", msg, true, onSuccess, onFail, null, null);
		}

		/// <summary>
		/// Sends a grading name string, and onFail has no default.
		/// </summary>
		public void MatchAwardGet(string _gradingName, DelegateGameDataSuccessCallBack onSuccess, DelegateGameDataFailCallBack onFail) {
			Req_MatchAwardGet rf = new Req_MatchAwardGet ();

			rf.gradingName = _gradingName;

			RequestGameMsg msg = new RequestGameMsg(rf);
			StartGameWWW ("ladder/awardGet", msg, true, onSuccess, onFail, null, null);
		}
	}
}
