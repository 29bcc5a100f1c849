/*
 * A generic icon, title and info display filled from a Data object. Each of the three child
 * elements is optional, and InitValue skips any that was not found.
 */
using gungame;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ItemBase : IScreen
{
    public class Data
    {
        public Sprite icon;
        public string info;
        public string title;
        public bool setIconNativeSize;

        public Data(Sprite icon, string info, string title, bool setIconNativeSize = true)
        {
            this.icon = icon;
            this.info = info;
            this.title = title;
            this.setIconNativeSize = setIconNativeSize;
        }
    }

    private Image imageIcon;
    private Text textTitle;
    private Text textInfo;

    public override void Init(GameObject item)
    {
        imageIcon = UIUtils.getComponent<Image>(item, "Image_Icon");
        textTitle = UIUtils.getComponent<Text>(item, "Text_Title");
        textInfo = UIUtils.getComponent<Text>(item, "Text_Info");
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        // A null icon leaves the current sprite in place rather than clearing it.
        if (imageIcon != null && data.icon != null)
        {
            imageIcon.sprite = data.icon;
            // setIconNativeSize defaults to true, so the image resizes to the sprite's own pixel
            // size unless a caller passes false.
            if (data.setIconNativeSize)
            {
                imageIcon.SetNativeSize();
            }
        }
        if (textInfo != null)
        {
            textInfo.text = data.info;
        }
        if (textTitle != null)
        {
            textTitle.text = data.title;
        }
        

    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }
}
