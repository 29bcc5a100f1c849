/*
 * One row in the activity list. Init copies an activity's name, description, open and close times
 * and award progress into the texts, and a click opens the screen that matches the activity's
 * type.
 */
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

    private DataActivity dataActivity;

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
        dataActivity = _data;
        text_activityName.text = dataActivity.name;
        text_activityInfo.text = dataActivity.info;
        text_activityOpenTime.text = NetEngine.DateTimeUtils.GetOneTimeString(dataActivity.openTime);
        text_activityEndTime.text = NetEngine.DateTimeUtils.GetOneTimeString(dataActivity.closeTime);
        // Award progress reads as count over max, for example 2/5.
        text_activityAward.text = string.Empty + dataActivity.awardCount + "/" +dataActivity.awardMax;
    }

    public void OnClick_Activity()
    {
        // Types other than the four handled here do nothing on click. The puzzle, mission and rank
        // screens receive the activity id, while the ladder type opens the match screen.
        switch (dataActivity.type)
        {
            case NetEngineManager.ACT_TYPE_PUZZLE:
                Main.instance.ShowPanelActivityPuzzle(dataActivity.activityId);
                break;
            case NetEngineManager.ACT_TYPE_LADDER:
                Main.instance.panel_menu.OnClick_Match();
                break;
            case NetEngineManager.ACT_TYPE_TARGETCOMPLETE:
                Main.instance.ShowActivityMission(dataActivity.activityId);
                break;
            case NetEngineManager.ACT_TYPE_TOP:
                Main.instance.ShowActivityRank(dataActivity.activityId);
                break;
        }
    }
}
