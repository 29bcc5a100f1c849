/*
 * Shows one target-completion activity: its name, remaining time, and a list of mission items
 * fetched from the server with an overall progress bar. Init requests the mission data, whose
 * success callback builds the items; uploading a score sends it to the server and then runs Init
 * again to refresh everything.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_ActivityMission : MonoBehaviour 
{

    public ScrollRect scrollRect_panel;//公共滚动列表
    public Transform tf_AddItem;//公共滚动列表内容物
    public GameObject pfb_Item;//项预设体
    private Pfb_ActivityMission_Item[] go_Item;//项实例

    public Text text_name;
    public Text text_time;
    public InputField input_point;
    public Image img_bar;
    public Text text_num;

    private DataActivityMission[] d_ActivityMission;//数据集

    private int ITEM_Y = 5;
    private int ITEM_HIGHT = 100;

    private int activityId;//活动ID
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int _activityId)
    {
        activityId = _activityId;
        ToolFunc.ClearTransform(tf_AddItem);
        // Must be cleared before the request so the callback rebuilds the list instead of taking
        // the else branch.
        go_Item = null;


        text_name.text = GameInfoManager.instance.getActivityInfo(activityId).name;
        text_time.text = "活动剩余时间：" + GameInfoManager.instance.getActivityEndTime(activityId);
        Messager.Instance.ActivityTargetCompleteAwardInfo(activityId, new DelegateGameDataSuccessCallBack(OnGetTargetCompleteSuccess), null);
    }

    private void OnGetTargetCompleteSuccess(string s)
    {
        // The JSON reply is turned into mission entries through its arrayData field.
        d_ActivityMission = JsonParser.ToObject<DataActivityMissionList>(s).arrayData;
        InitItemsData(d_ActivityMission);
    }

    public void InitItemsData(DataActivityMission[] _data)
    {
        int l = _data.Length;
        // An empty reply builds nothing and leaves the progress text and bar unchanged.
        if (go_Item == null && l > 0)
        {
            go_Item = new Pfb_ActivityMission_Item[l];
            RectTransform trans = tf_AddItem.transform.GetComponent<RectTransform>();
            float i_width = trans.sizeDelta.x;
            trans.sizeDelta = new Vector2(i_width, ITEM_Y + (ITEM_HIGHT + ITEM_Y) * l);
            int completeTimes = 0;
            for (int i = 0; i < go_Item.Length; i++)
            {
                GameObject temp = Instantiate(pfb_Item);
                go_Item[i] = temp.GetComponent<Pfb_ActivityMission_Item>();
                ToolFunc.AddChild(temp.transform, tf_AddItem);
                temp.name = "Pfb_ActivityMission_Item" + i;

                ToolFunc.setScrollRectItem(temp, scrollRect_panel, i, new ToolFunc.ScrollRectClick(ItemClick));
                go_Item[i].Init(activityId, _data[i]);
                if (go_Item[i].isComplete())
                {
                    completeTimes++;
                }
            }

            text_num.text = "总进度：" + completeTimes + "/" + l;
            // The float cast avoids integer division: 2 of 5 complete gives a fill of 0.4 rather
            // than 0.
            img_bar.fillAmount = (float)completeTimes / l;
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel;
        }
    }

    public void ItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {
            
        }
    }

    public void OnClick_Close()
    {
        gameObject.SetActive(false);
        // Points ToolFunc's shared scroll rect back at the menu's activity list.
        ToolFunc.staticSR = Main.instance.panel_menu.panel_activityList.scrollRect_panel;
    }

    public void OnClick_UploadPoint()
    {
        int point;
        // Any text that does not parse as an integer, not only empty text, shows the empty-score
        // warning.
        if (input_point.text != null && input_point.text != string.Empty && int.TryParse(input_point.text, out point))
        {
            // The local activity info is updated before the server confirms the upload.
            GameInfoManager.instance.getActivityInfo(activityId).point = point;
            Messager.Instance.ActivityTargetCompleteUploadPoint(activityId, point, new DelegateGameDataSuccessCallBack(OnUploadPointSuccess), null);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "分数不能为空！");
        }
    }

    public void OnUploadPointSuccess(string s)
    {
        // Re-running Init clears the items and requests the mission data again.
        Init(activityId);
    }
}
