/*
 * Shows one gun stat as a name, a number and a bar of up to three segments.
 */
using gungame;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemGunData : IScreen
{
    public class Data
    {
        public int value;
        public STR name;

        public Data(int value, STR name)
        {
            this.value = value;
            this.name = name;
        }
    }

    private Text textName;
    private Text textValue;
    private List<GameObject> values;
    private const int DATA_LENGTH = 3;

    public override void Init(GameObject item)
    {
        textName = UIUtils.getComponent<Text>(item, "Text_Name");
        textValue = UIUtils.getComponent<Text>(item, "Text_Value");

        values = new List<GameObject>();
        // Collects segments FG/Image_BG_0, _1 and _2 in order and stops at the first missing one,
        // so a prefab with two segments yields a list of two.
        for (int i = 0; i < DATA_LENGTH; i++)
        {
            GameObject go = UIUtils.getGameObject(item, "FG/Image_BG_" + i);
            if (go != null)
            {
                values.Add(go);
            }
            else
            {
                break;
            }
        }
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        if (textName != null)
        {
            textName.text = StrData.GetStr(data.name);
        }
        if (textValue != null)
        {
            textValue.text = data.value.ToString();
        }
        if (values.Count > 0)
        {
            for (int i = 0; i < values.Count; i++)
            {
                // Lights the segments whose index is below the value. A value of 2 turns on
                // segments 0 and 1 and turns off 2; a value of 3 or more lights all of them, and 0
                // or less lights none.
                values[i].SetActive((i < data.value));
            }
        }
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }
}
