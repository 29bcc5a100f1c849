/*
 * One mission row of an activity. InitValue compares the player's point total for the activity
 * with the mission's target and switches between progress display, a collect button and a finished
 * mark. Pressing the button passes the activity id and mission to the callback set by
 * SetOnGetEvent.
 */
using gungame;
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;

public class ItemMission : IScreen
{
    public class Data
    {
        public ActivityID id;
        public NetEngine.DataActivityMission mission;

        public Data(ActivityID id, NetEngine.DataActivityMission mission)
        {
            this.id = id;
            this.mission = mission;
        }
    }

    private GameObject infoRoot;
    private Text textName;
    private Text textValue;
    private Text textUnfinished;
    private Text textGet;
    private Image imageIcon;
    private Image imageFinished;
    private Button buttonGet;
    private ItemBase itemIcon;
    private Slider slider;

    private ActivityID id;
    private NetEngine.DataActivityMission mission;

    private Action<ActivityID, NetEngine.DataActivityMission> onGet;

    public override void Init(GameObject item)
    {
        infoRoot = UIUtils.getGameObject(item, "Info");

        textName = UIUtils.getComponent<Text>(infoRoot, "Text_Name");
        textValue = UIUtils.getComponent<Text>(infoRoot, "Text_Value");
        textUnfinished = UIUtils.getComponent<Text>(infoRoot, "Text_Unfinished");
        imageFinished = UIUtils.getComponent<Image>(infoRoot, "Image_Finished");
        buttonGet = UIUtils.getComponent<Button>(infoRoot, "Button_Get");
        textGet = UIUtils.getComponent<Text>(buttonGet.gameObject, "Text");
        // The icon area is driven through an ItemBase on the Item_Base_Icon child, which receives
        // only the activity sprite.
        itemIcon = UIUtils.addComponent<ItemBase>(infoRoot, "Item_Base_Icon");
        slider = UIUtils.getComponent<Slider>(infoRoot, "Slider");
        InitEvents();
    }

    private void InitEvents()
    {
        buttonGet.onClick.AddListener(() =>
        {
            if (onGet != null)
            {
                onGet(id, mission);
            }
        });
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        id = data.id;
        mission = data.mission;

        int currentValue = MyGame.activity.GetPoint(data.id);
        int maxValue = data.mission.value;

        // The activity's info text is used as a format string, with the target as its first
        // argument.
        textName.text = string.Format(MyGame.activity.GetInfo(data.id), maxValue);
        textValue.text = currentValue + "/" + maxValue;
        // The progress text and the unfinished label show only while the target is not yet
        // reached.
        textValue.gameObject.SetActive(currentValue < maxValue);
        textUnfinished.text = StrData.GetStr(STR.UNFINISH);
        textUnfinished.gameObject.SetActive(currentValue < maxValue);
        textGet.text = StrData.GetStr(STR.COLLECT);
        imageFinished.gameObject.SetActive(data.mission.isGet);
        // The button appears once the target is reached and the reward is not yet collected.
        // Example: 5 of 5 and not collected shows the button, while 3 of 5 shows "3/5" and the
        // unfinished label.
        buttonGet.gameObject.SetActive(currentValue >= maxValue && !data.mission.isGet);
        itemIcon.InitValue(new ItemBase.Data(SpriteManager.Instance.GetActivityIcon(id), string.Empty, string.Empty));
        // The float cast keeps the fraction, so 3 of 5 gives 0.6.
        slider.value = (float)currentValue / maxValue;
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }

    public void SetOnGetEvent(Action<ActivityID, NetEngine.DataActivityMission> callback)
    {
        onGet = callback;
    }

}
