/*
 * One goal row in an activity's mission list. Init compares the activity's current points with the
 * goal value to fill the bar and set complete. The claim button appears only for a goal that is
 * reached, not yet claimed and has an award. Claiming chains three steps: request the award, add
 * it to the player and save the player info, then refresh the player panel, show the award and
 * rebuild the whole mission panel.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_ActivityMission_Item : MonoBehaviour
{
    public Text text_iconName;
    public Text text_name;
    public Image img_bar;
    public Text text_num;
    public Button btn_get;
    public ItemListManager itemList;

    private int activityId;
    private DataActivityMission data;
    private bool complete;
    private DataAward dataAward;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int _activityId, DataActivityMission _data)
    {
        activityId = _activityId;
        data = _data;

        text_iconName.text = "活动icon" + activityId;
        Debug.Log("point : " + GameInfoManager.instance.getActivityInfo(activityId).point);
        text_num.text = string.Empty + GameInfoManager.instance.getActivityInfo(activityId).point + "/"+ _data.value;
        text_name.text = string.Empty + GameInfoManager.instance.getActivityInfo(activityId).name;
        // The bar fills by points over goal; for example, 30 points out of 50 gives 0.6.
        img_bar.fillAmount = GameInfoManager.instance.getActivityInfo(activityId).point / (float)_data.value;

        // Reaching the goal value exactly counts as complete.
        if (GameInfoManager.instance.getActivityInfo(activityId).point >= _data.value)
        {
            complete = true;
        }
        else 
        {
            complete = false;
        }

        // The claim button starts hidden and is shown only when an award exists, the goal is met
        // and isGet is false. Award items are listed whenever an award exists, marked with isGet.
        btn_get.gameObject.SetActive(false);
        //有无奖励
        if (ToolFunc.IsHaveAward(data.drawInfo))
        {
            //是否达成
            if (complete)
            {
                //是否领取
                if (!data.isGet)
                {
                    btn_get.gameObject.SetActive(true);
                }
            }
            var _arrayData = ToolFunc.GetAwardItems(data.drawInfo);
            itemList.Init(_arrayData, data.isGet);
        }

    }

    public bool isComplete()
    {
        return complete;
    }

    public void OnClick_Get()
    {
        Messager.Instance.ActivityTargetCompleteGetAward(activityId, data.gradingId, OnGetAwardSuccess, null);
    }

    public void OnGetAwardSuccess(string _s)
    {
        // The award is kept in a field so that OnSaveSuccess, which runs after the save request,
        // can show the same award.
        dataAward = JsonParser.ToObject<DataAward>(_s);

        ToolFunc.PlayerAddAward(dataAward);
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess, null);
    }

    public void OnSaveSuccess(string _s)
    {
        Main.instance.panel_menu.panel_playerInfo.Init();
        GetAwardManager.instance.Show(dataAward);

        // Rebuilding the mission panel refreshes this row with the new isGet state.
        Main.instance.panel_ActivityMission.Init(activityId);
    }
}
