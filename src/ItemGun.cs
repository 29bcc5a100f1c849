/*
 * One gun entry in a selectable list. InitValue binds it to a DBGun, loads its icon by gun id and
 * joins the shared toggle group. Turning the toggle on reports that gun through the callback set
 * by SetSelectEvent.
 */
using gungame;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemGun : IScreen
{
    public class Data
    {
        public DBGun gun;
        public ToggleGroup toggleGroup;

        public Data(DBGun gun, ToggleGroup toggleGroup)
        {
            this.gun = gun;
            this.toggleGroup = toggleGroup;
        }
    }

    private Image icon;
    private Toggle toggle;
    private DBGun dbGun;
    private Action<DBGun> onSelect;

    public override void Init(GameObject item)
    {
        icon = UIUtils.getComponent<Image>(item, "Image_Icon");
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
                    onSelect(dbGun);
                }
                MyGame.soundManager.playButtonDefault();
            }
            // The toggle's background graphic is hidden while selected and shown again when
            // another toggle in the group takes over.
            toggle.targetGraphic.enabled = !isSelect;
        });
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        dbGun = data.gun;
        icon.sprite = ModelManager.Instance.GetIcon(dbGun.id);
        toggle.group = data.toggleGroup;
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }

    public void SetSelectEvent(Action<DBGun> onSelect)
    {
        this.onSelect = onSelect;
    }

    public void Select()
    {
        // Unity fires onValueChanged only when the value changes, so calling this on an item that
        // is already on repeats neither the callback nor the sound.
        toggle.isOn = true;
    }
}
