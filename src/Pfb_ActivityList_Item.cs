using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_ActivityList_Item : MonoBehaviour
{
    public Button btn_activity;
    public Text text_activityName;
    public Text text_activityInfo;
    public Text text_activityOpenTime;
    public Text text_activityEndTime;
    public Text text_activityAward;

    private DataActivity dataActivityList;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(DataActivity _data)
    {
        dataActivityList = _data;
        text_activityName.text = dataActivityList.name;
        text_activityInfo.text = dataActivityList.info;
        text_activityOpenTime.text = NetEngine.DateTimeUtils.GetOneTimeString(dataActivityList.openTime);
        text_activityEndTime.text = NetEngine.DateTimeUtils.GetOneTimeString(dataActivityList.closeTime);
        text_activityAward.text = string.Empty + dataActivityList.awardCount + "/" +dataActivityList.awardMax;
    }

    public void OnClick_Activity()
    {
        switch (dataActivityList.type)
        {
            case NetEngineManager.ACT_TYPE_PUZZLE:
                Main.instance.ShowPanelActivityPuzzle(dataActivityList.activityId);
                break;
            case NetEngineManager.ACT_TYPE_LADDER:
                Main.instance.panel_menu.OnClick_Match();
                break;
            case NetEngineManager.ACT_TYPE_TARGETCOMPLETE:
                Main.instance.ShowActivityMission(dataActivityList.activityId);
                break;
            case NetEngineManager.ACT_TYPE_TOP:
                Main.instance.ShowActivityRank(dataActivityList.activityId);
                break;
        }
    }
}
