/*
 * Fills one leaderboard row with rank, nickname and points from a Data object, looking up all
 * labels under the Info child.
 */
using gungame;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ItemRanking : IScreen
{
    public class Data
    {
        public int rank;
        public string nickname;
        public int point;

        public Data(int rank, string nickname, int point)
        {
            this.rank = rank;
            this.nickname = nickname;
            this.point = point;
        }
    }

    private GameObject infoRoot;

    private Text textTitle;
    private Text textName;
    private Text textRank;
    private Text textScore;


    private const int DEFAULT_BG_INDEX = 4;

    public override void Init(GameObject item)
    {
        infoRoot = UIUtils.getGameObject(item, "Info");

        textTitle = UIUtils.getComponent<Text>(infoRoot, "Text_Title");
        textName = UIUtils.getComponent<Text>(infoRoot, "Text_Name");
        textRank = UIUtils.getComponent<Text>(infoRoot, "Text_Rank");
        textScore = UIUtils.getComponent<Text>(infoRoot, "Text_Score");
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        // The title label is optional and, when present, gets the localized MY_RANK text; the
        // name, rank and score labels are used without a check.
        if (textTitle != null)
        {
            textTitle.text = StrData.GetStr(STR.MY_RANK);
        }
        // Rank and points are written as plain numbers, so rank 3 with 1200 points shows "3" and
        // "1200".
        textName.text = data.nickname;
        textRank.text = data.rank.ToString();
        textScore.text = data.point.ToString();
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }
}
