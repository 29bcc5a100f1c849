/*
 * After a round, pushes results to the server as one chain in which each step starts only in the
 * success callback of the step before it. The order is: best score, score event, world ranking,
 * collected coins, then the DailyJump, DailyCoins, DailyCandy and DailyStar activity points, and
 * last the caller's callback. Scores and prop counts are read from PlayManager and PropManager at
 * each step.
 */
using NetEngine;
using System;
using UnityEngine;

namespace gungame
{
    public class AnalyticsData
    {
        Action onUpdateData;
        Action onUpdateScoreMax;

        public AnalyticsData() { }

        public void UpdateData(Action callback)
        {
            // Only one pending callback is kept; a second UpdateData before the chain ends
            // replaces it.
            onUpdateData = callback;
            UpdateScore();
        }

        void OnUpdateDataSuccess()
        {
            if(onUpdateData!=null)
            {
                onUpdateData();
            }
        }

        public void UpdateScore()
        {
            int newScore = PlayManager.Instance.GetScore();
            // Only a higher score is uploaded: 120 over a stored 100 is saved and sent, while 90
            // skips the upload and moves straight on.
            if(newScore > PlayerManager.Instance.SelfInfo.userData.score)
            {
                PlayerManager.Instance.SelfInfo.userData.score = newScore;

                // The key is the member name that MemberInfoGetting takes from the lambda, and the
                // value is the score as text.
                string[] names = new string[] { MemberInfoGetting.GetMemberName<int>(() => PlayerManager.Instance.SelfInfo.userData.score) + "" };
                string[] values = new string[] { PlayerManager.Instance.SelfInfo.userData.score + "" };
                Messager.Instance.RoleUploadKVChip(names, values, OnUpdateScoreSuccess, null);
            }
            else
            {
                OnUpdateScoreSuccess(null);
            }
        }

        void OnUpdateScoreSuccess(string s)
        {
            // This runs on both branches, so the score event fires even when there is no new best.
            UpdateScoreShow();
            UpdateRanking();
        }

        public void SetOnUpdateScoreEvent(Action callback)
        {
            onUpdateScoreMax = callback;
        }
        void UpdateScoreShow()
        {
            if(onUpdateScoreMax!=null)
            {
                onUpdateScoreMax();
            }
        }

        void UpdateRanking()
        {
            int score = PlayerManager.Instance.SelfInfo.userData.score;
            // Uploads the stored best score, not this round's score, under the board id from the
            // first game-constant row.
            Messager.Instance.UploadRank(MyGame.gameConst.GetData().RANKING_WORLD, score, OnUploadRankingSuccess, null);
        }

        void OnUploadRankingSuccess(string s)
        {
            UpdateCoin();
        }

        void UpdateCoin()
        {
            // Adds this round's collected coins to money through CurrencyData, which uploads and
            // then calls back here.
            MyGame.currency.AddCurrency(CurrencyID.Coin, PropManager.Instance.GetCount(PropType.Coin), OnUpdateCoinSuccess);
        }

        void OnUpdateCoinSuccess()
        {
            UpdateActivityJump();
        }

        void UpdateActivityJump()
        {
            MyGame.activity.UploadPoint(ActivityID.DailyJump, PlayManager.Instance.GetScore(), OnUpdateActivityJumpSuccess);
        }

        void OnUpdateActivityJumpSuccess()
        {
            UpdateActivityCoin();
        }

        void UpdateActivityCoin()
        {
            MyGame.activity.UploadPoint(ActivityID.DailyCoins, PropManager.Instance.GetCount(PropType.Coin), OnUpdateActivityCoinSuccess);
        }

        void OnUpdateActivityCoinSuccess()
        {
            UpdateActivityCandy();
        }

        void UpdateActivityCandy()
        {
            MyGame.activity.UploadPoint(ActivityID.DailyCandy, PropManager.Instance.GetCount(PropType.Ammo), OnUpdateActivityCandySuccess);
        }

        void OnUpdateActivityCandySuccess()
        {
            UpdateActivityStar();
        }

        void UpdateActivityStar()
        {
            MyGame.activity.UploadPoint(ActivityID.DailyStar, PropManager.Instance.GetCount(PropType.Star), OnUpdateActivityStarSuccess);
        }

        void OnUpdateActivityStarSuccess()
        {
            OnUpdateDataSuccess();
        }
    }
}
