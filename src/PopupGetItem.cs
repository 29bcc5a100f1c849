/*
 * Reward popup that shows a list of received items one at a time, with the item's icon, an "X"
 * count label and a sound for each. Show loads the list, resets the index to the first entry and
 * pops the info panel in with a scale tween. Each press of the accept button advances to the next
 * item. After the last one, the popup removes itself and optionally opens a named panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupGetItem : gungame.IScreen
{
    private Text textTitle;
    private Text textOK;
    private Button buttonAccept;
    private ItemBase itemIcon;
    private GameObject info;

    private List<CommonItemData.Data> mItems;
    private int currentIndex;
    private string nextPanel;

    public PopupGetItem()
    {
    }

    public override void Init(GameObject item)
    {
        info = gungame.UIUtils.getGameObject(item, "Info");
        textTitle = gungame.UIUtils.getComponent<Text>(info, "Text_Title");
        buttonAccept = gungame.UIUtils.getComponent<Button>(info, "Button_Accept");
        textOK = gungame.UIUtils.getComponent<Text>(buttonAccept.gameObject, "Text");
        // ItemBase is added to the "Item_Base" child and initialised there by
        // UIUtils.addComponent. No data is passed, so its InitValue runs later in UpdateView.
        itemIcon = gungame.UIUtils.addComponent<ItemBase>(info, "Item_Base", null);

        InitStr();
        InitEvents();
    }

    private void InitStr()
    {
        textTitle.text = gungame.StrData.GetStr(STR.CONGRATULATION);
        textOK.text = gungame.StrData.GetStr(STR.OK);
    }

    public override void InitValue(object data)
    {
    }

    private void InitEvents()
    {
        buttonAccept.onClick.AddListener(delegate ()
        {
            MyGame.soundManager.playButtonDefault();

            Next();
        });
    }

    private void Next()
    {
        currentIndex++;
        // With three items, the first two presses show items 1 and 2 and the third press closes
        // the popup.
        if (currentIndex < mItems.Count)
        {
            UpdateView();
        }
        else
        {
            Remove();

            // A null nextDialog closes the popup without opening anything else.
            if (nextPanel != null)
            {
                MyGame.uiManager.ShowPanel(nextPanel);
            }
        }
    }

    public void Show(CommonItemData.Data item, string nextDialog)
    {
        // A single item is wrapped in a new one-element list so both overloads share the same
        // paging logic.
        mItems = new List<CommonItemData.Data>();
        mItems.Add(item);
        Show(mItems, nextDialog);
    }

    public void Show(List<CommonItemData.Data> items, string nextDialog)
    {
        // The caller's list is kept by reference, not copied. It must hold at least one entry,
        // because UpdateView reads index 0 immediately.
        mItems = items;
        nextPanel = nextDialog;
        currentIndex = 0;
        UpdateView();
        ShowTween();
        this.gameObject.SetActive(true);
    }

    private void UpdateView()
    {
        CommonItemData.Data item = mItems[currentIndex];
        Sprite sprite = MyGame.commonItem.GetIcon(item.itemType);
        // For example, a count of 3 is shown as "X3".
        string text = "X" + item.count;
        ItemBase.Data itemData = new ItemBase.Data(sprite, text, null, true);
        itemIcon.InitValue(itemData);
        MyGame.soundManager.playSound(gungame.SoundType.GetItem);
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }

    private void ShowTween()
    {
        // Snaps the info panel to zero scale, then grows it to full size over 0.25 seconds.
        info.transform.DOScale(0,0f);
        info.transform.DOScale(1,0.25f);
    }
}
