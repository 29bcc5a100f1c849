/*
 * Shows the world leaderboard. Each Show replays the scale-in tween and requests the list through
 * Messager with the world ranking constant. The reply JSON is parsed into DataRankListWorld and
 * handed to CreatePlayerItems. That method removes the rows from the last reply, builds a row per
 * top entry, finds the player's own entry in the top and my lists, and puts an own row under
 * MyRank.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using gungame;
using NetEngine;

public class PanelRanking : IScreen
{
    Text textTitle;
    Text textRank;
    Text textName;
    Text textScore;
    Button buttonBack;
    GameObject content;
    GameObject myItemRoot;
    GameObject info;

    const int INDEX_PLAYER = 0;
    const int INDEX_RANK = 1;
    const int TOGGLE_COUNT = 2;

    /// <summary>
    /// Holds every row built by CreatePlayerItem, the own row included, so the next reply destroys
    /// them all.
    /// </summary>
    List<ItemRanking> itemRankingPlayers;
    ItemRanking itemRankingMine;

    /// <summary>
    /// The player's own entry from the latest reply that had one; it is kept between fetches.
    /// </summary>
    DataRank dataRankMine;

    public override void Init(GameObject item)
    {
        info = item.getGameObject("Info");
        buttonBack = info.getComponent<Button>("Button_Back");
        textTitle = info.getComponent<Text>("Text_Title");
        content = info.getGameObject("Items/Scroll View/Viewport/Content");
        myItemRoot = info.getGameObject("MyRank");

        var title = info.getGameObject("Title");
        textRank = title.getComponent<Text>("Text_Rank");
        textName = title.getComponent<Text>("Text_Name");
        textScore = title.getComponent<Text>("Text_Score");

        InitTexts();
        InitEvents();
    }

    public override void InitValue(object data)
    {
    }

    void InitTexts()
    {
        textTitle.text = StrData.GetStr(STR.RANKING_TITLE);

        textRank.text = StrData.GetStr(STR.RANKING_RANK);
        textName.text = StrData.GetStr(STR.RANKING_NAME);
        textScore.text = StrData.GetStr(STR.RANKING_SCORE);
    }

    void InitEvents()
    {
        buttonBack.onClick.AddListener(delegate()
        {
            MyGame.soundManager.playButtonDefault();
            MyGame.uiManager.ShowPanel(UIConst.PANEL_MAIN);
        });
    }

    public override void Show()
    {
        ShowTween();

        GetWorldRankList();
    }

    public override void Hide()
    {

    }

    void CreatePlayerItems(DataRankListWorld data)
    {
        if (itemRankingPlayers == null)
        {
            itemRankingPlayers = new List<ItemRanking>();
        }
        else
        {
            foreach (var item in itemRankingPlayers)
            {
                Destroy(item.gameObject);
            }
            itemRankingPlayers.Clear();
        }
            
        DataRank[] topList = data.top;
        if (topList != null && topList.Length > 0)
        {
            for (int i = 0; i < topList.Length; i++)
            {
                var temp = topList[i];
                // The player's entry is matched by uid against PlayerManager's SelfInfo. A match
                // in the my list below overrides one found here, because that loop runs later.
                if (temp.uid == PlayerManager.Instance.SelfInfo.uid)
                {
                    dataRankMine = temp;
                }
                // Every top entry gets a row, the player's own included.
                CreatePlayerItem(UIConst.ITEM_RANKING, temp, content);
            }
        }

        // The my list only supplies the player's own entry; none of its entries gets a row of its
        // own here.
        DataRank[] myList = data.my;
        if (myList != null && myList.Length > 0)
        {
            for (int i = 0; i < myList.Length; i++)
            {
                var temp = myList[i];
                if (temp.uid == PlayerManager.Instance.SelfInfo.uid)
                {
                    dataRankMine = temp;
                }
            }
        }

        // The own row is built only when itemRankingMine is null; that field is never set here, so
        // the row is built whenever the player's entry is known.
        if (itemRankingMine != null)
        {
            Destroy(itemRankingMine.gameObject);
        }
        else if (dataRankMine != null)
        {
            // dataRankMine keeps its last value when the reply lacks the player; on a first fetch
            // without the player no own row is built.
            CreatePlayerItem(UIConst.ITEM_RANKING_MINE, dataRankMine, myItemRoot);
        }
    }

    void CreatePlayerItem(string item ,DataRank rank, GameObject root)
    {
        // A row shows rank, nickname and point from the entry. The item name picks the ordinary or
        // the own-row template, and root picks where the row goes.
        ItemRanking.Data d = new ItemRanking.Data(rank.rank, rank.nickname, rank.point);
        ItemRanking itemRanking = MyGame.uiManager.loadItem<ItemRanking>(root.transform, item, d);
        itemRankingPlayers.Add(itemRanking);
    }

    void GetWorldRankList()
    {
        // Only a success handler is given; the reply string goes to OnGetWorldRankListSuccess.
        Messager.Instance.RankList(MyGame.gameConst.GetData().RANKING_WORLD, new DelegateGameDataSuccessCallBack(OnGetWorldRankListSuccess), null);
    }

    void OnGetWorldRankListSuccess(string s)
    {
        DataRankListWorld data = JsonParser.ToObject<DataRankListWorld>(s);
        CreatePlayerItems(data);
    }

    void ShowTween()
    {
        // Snaps the info box to zero scale, then grows it to full size over 0.25 seconds.
        info.transform.DOScale(0, 0);
        info.transform.DOScale(1,0.25f);
    }
}
