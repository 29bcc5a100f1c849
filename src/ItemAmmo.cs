/*
 * Shows remaining ammo against the magazine size and updates on each shot. Init subscribes
 * UpdateText to the gun controller's ammo callback, so PlayManager must already have a gun
 * controller.
 */
using gungame;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;

public class ItemAmmo : IScreen
{
    public class Data
    {
        public int value;

        public Data(int value)
        {
            this.value = value;
        }
    }

    private Text textCount;

    private int value;

    public override void Init(GameObject item)
    {
        textCount = UIUtils.getComponent<Text>(item, "Text_Value");
        PlayManager.Instance.GetGunController().SetOnMinusAmmo(UpdateText);
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        value = data.value;
        UpdateText(value);
    }

    /// <summary>
    /// At 5 or fewer rounds the count turns red and the text pulses, scaling to 3, then 0.5, then 1
    /// in steps of 0.1 s. For example, 4 of 30 shows "4/30" with a red 4.
    /// </summary>
    public void UpdateText(int count)
    {
        if (count <= 5)
        {
            textCount.text = "<color=#FF0000FF>" + count.ToString()+ "</color><color=#FFFFFFFF>" + "/" + value.ToString() + "</color>";
            transform.DOScale(3f, 0.1f);
            transform.DOScale(0.5f, 0.1f).SetDelay(0.1f);
            transform.DOScale(1, 0.1f).SetDelay(0.2f);
        }
        else
        {
            textCount.text = "<color=#00FF00FF>" + count.ToString() + "</color><color=#FFFFFFFF>" + "/" + value.ToString() + "</color>";
        }
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }
}
