/*
 * A tab for one activity in a toggle group. InitValue puts the activity title on both the normal
 * and the selected label. Turning the toggle on reports the activity id through the SetSelectEvent
 * callback and plays the button sound.
 */
using gungame;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemMissionTab : IScreen
{
    public class Data
    {
        public ActivityID id;
        public ToggleGroup toggleGroup;

        public Data(ActivityID id, ToggleGroup toggleGroup)
        {
            this.id = id;
            this.toggleGroup = toggleGroup;
        }
    }

    private Text textNameOff;
    private Text textNameOn;

    private ActivityID id;
    private Toggle toggle;

    private Action<ActivityID> onSelect;

    public override void Init(GameObject item)
    {
        textNameOff = UIUtils.getComponent<Text>(item, "Text_Name_Off");
        textNameOn = UIUtils.getComponent<Text>(item, "Text_Name_On");
        // The selected label starts hidden, so a new tab shows its normal state until its toggle
        // is turned on.
        textNameOn.gameObject.SetActive(false);
        toggle = UIUtils.getComponent<Toggle>(item, "Toggle");
        InitEvents();
    }

    private void InitEvents()
    {
        toggle.onValueChanged.AddListener((isSelect) => {
            if (isSelect)
            {
                if (onSelect != null)
                {
                    onSelect(id);
                }
                MyGame.soundManager.playButtonDefault();
            }
            // The visible label follows the toggle state, and the background graphic is hidden for
            // the selected tab.
            toggle.targetGraphic.enabled = !isSelect;
            textNameOff.gameObject.SetActive(!isSelect);
            textNameOn.gameObject.SetActive(isSelect);
        });
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        id = data.id;
        toggle.group = data.toggleGroup;
        string str = MyGame.activity.GetTitle(id);
        textNameOff.text = str;
        textNameOn.text = str;
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }

    public void SetSelectEvent(Action<ActivityID> callback)
    {
        onSelect = callback;
    }

    public void Select()
    {
        // Setting isOn on a tab that is already on raises no onValueChanged, so the callback and
        // sound do not repeat.
        toggle.isOn = true;
    }

}
