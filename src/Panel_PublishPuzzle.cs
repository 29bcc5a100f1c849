/*
 * Lets the player pick one of a fixed set of puzzle items and submit it. Init numbers the items
 * and marks the first, SetPublishChoose moves the highlight, and OnClick_Publish sends the
 * selection and shows a success warning when the reply arrives.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Panel_PublishPuzzle : MonoBehaviour
{
    public Pfb_PublishPuzzle_Item[] pfb_publishPuzzle;

    int chooseIndex;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Init()
    {
        for (int i = 0; i < pfb_publishPuzzle.Length; i++)
        {
            pfb_publishPuzzle[i].Init(i);
        }

        // Index 0 is marked unconditionally, so the array needs at least one item.
        chooseIndex = 0;
        pfb_publishPuzzle[chooseIndex].SetChoose(true);
    }

    public void OnClick_Close()
    {
        this.gameObject.SetActive(false);
    }

    public void SetPublishChoose(int _index)
    {
        if (_index != chooseIndex)
        {
            pfb_publishPuzzle[chooseIndex].SetChoose(false);
            pfb_publishPuzzle[_index].SetChoose(true);
            chooseIndex = _index;
        }
    }

    public void OnClick_Publish()
    {
        // The request carries a 1-based index, so the first item is sent as 1.
        Messager.Instance.PublishPuzzleInfo(NetEngineManager.ACT_PUZZLE, chooseIndex + 1, OnPublishSuccess, null);
    }

    private void OnPublishSuccess(string s)
    {
        DataPuzzleInfo data = JsonParser.ToObject<DataPuzzleInfo>(s);
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "祈愿成功！");
    }
}
