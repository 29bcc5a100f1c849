/*
 * Shows the daily mission list, split into one tab per daily-mission activity. Init builds the
 * tabs once from GameInfoManager's activity list and selects the first qualifying one. Selecting a
 * tab records it in currentID, destroys the listed rows and asks MyGame.activity for that
 * activity's missions, which arrive later in a callback. Claiming a row's award sends a request
 * through Messager; its success reply adds the award and reloads the current tab. Hide only sets a
 * flag, and the next Show reloads the tab.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using gungame;
using System.Collections.Generic;
using NetEngine;

public class PanelMission : IScreen
{
    Text textTitle;
    Button buttonBack;
    GameObject contentTab;
    GameObject contentMission;
    GameObject info;

    /// <summary>
    /// currentID is the tab whose missions are listed; isHide is set by Hide and cleared by the
    /// next Show, which then reloads.
    /// </summary>
    ActivityID currentID;
    bool isHide;

    const int INDEX_PLAYER = 0;
    const int INDEX_RANK = 1;
    const int TOGGLE_COUNT = 2;

    List<ItemMission> items;
    DataAward dataAward;

    public override void Init(GameObject item)
    {
        info = item.getGameObject("Info");
        buttonBack = info.getComponent<Button>("Button_Back");
        textTitle = info.getComponent<Text>("Text_Title");
        contentTab = info.getGameObject("Tabs/Scroll View/Viewport/Content");
        contentMission = info.getGameObject("Items/Scroll View/Viewport/Content");

        InitTexts();
        InitEvents();

        DataActivity[] activities = GameInfoManager.instance.DataActivityList;
        // With no activities, no tabs are made and no mission is requested.
        if (activities != null && activities.Length > 0)
            CreateTabs(activities);
    }

    public override void InitValue(object data)
    {

    }

    void InitTexts()
    {
        textTitle.text = StrData.GetStr(STR.TASK);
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

        // isHide starts false, so the first Show only plays the tween; later Shows after a Hide
        // reload the current tab.
        if (isHide)
        {
            isHide = false;
            Refresh();
        }
    }

    public override void Hide()
    {
        isHide = true;
    }

    void Refresh()
    {
        OnSelectTab(currentID);
    }

    #region  Mission
    void CreateItems(ActivityID id, DataActivityMission[] missions)
    {
        // The list is created on first use and reused afterwards; RemoveItems empties it between
        // tabs.
        if (items == null)
        {
            items = new List<ItemMission>();
        }

        if (missions != null && missions.Length > 0)
        {   
            for (int i = 0; i < missions.Length; i++)
            {
                CreateItem(id, missions[i]);
            }
        }
    }
    void CreateItem(ActivityID id, DataActivityMission mission)
    {
        ItemMission.Data d = new ItemMission.Data(id, mission);
        ItemMission item = MyGame.uiManager.loadItem<ItemMission>(contentMission.transform, UIConst.ITEM_MISSION, d);
        item.SetOnGetEvent(GetAward);
        items.Add(item);
    }

    void RemoveItems()
    {
        if (items != null)
        {
            foreach (var item in items)
            {
                Destroy(item.gameObject);
            }
            items.Clear();
        }
    }

    void GetAward(ActivityID id,DataActivityMission mission)
    {
        // Sends the activity id, cast to int, with the mission's gradingId; only the success
        // callback is supplied.
        Messager.Instance.ActivityTargetCompleteGetAward((int)id,mission.gradingId,new DelegateGameDataSuccessCallBack(OnGetAwardSuccess),null);
    }

    public void OnGetAwardSuccess(string s)
    {
        dataAward = JsonParser.ToObject<DataAward>(s);
        MyGame.commonItem.AddAward(dataAward);   
        // Refresh reruns OnSelectTab for currentID, so the rows are destroyed and requested again
        // with their new state.
        Refresh();
    }

    #endregion

    # region Tab
    void CreateTabs(DataActivity[] missions)
    {
        ToggleGroup group = contentTab.AddComponent<ToggleGroup>();
        bool isFirstSelect = false;
        for (int i = 0; i < missions.Length; i++)
        {
            ActivityID id = (ActivityID)missions[i].activityId;
            // Activities that are not daily missions get no tab. isFirstSelect makes only the
            // first daily one selected, whatever its place in the array.
            if (MyGame.activity.IsDailyMission(id))
            {
                ItemMissionTab.Data d = new ItemMissionTab.Data(id, group);
                ItemMissionTab item = MyGame.uiManager.loadItem<ItemMissionTab>(contentTab.transform, UIConst.ITEM_MISSION_TAB, d);
                item.SetSelectEvent(OnSelectTab);

                if (!isFirstSelect)
                {
                    isFirstSelect = true;
                    item.Select();
                }
            }
        }
    }

    void OnSelectTab(ActivityID id)
    {
        currentID = id;
        RemoveItems();
        GetMission(id);
    }

    void GetMission(ActivityID id)
    {
        MyGame.activity.GetMissions(id, delegate(DataActivityMission[] missions)
        {
            OnGetMissionsSuccess(id, missions);
        });
    }

    void OnGetMissionsSuccess(ActivityID id, DataActivityMission[] missions)
    {
        // A reply for a tab that is no longer selected is dropped, so only the current tab's rows
        // are listed.
        if (id == currentID)
            CreateItems(currentID, missions);
    }

    #endregion

    void ShowTween()
    {
        info.transform.DOScale(0, 0);
        info.transform.DOScale(1,0.25f);
    }
}
