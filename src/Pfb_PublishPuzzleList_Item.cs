/*
 * One row of the puzzle request list. It shows the requester's face, nickname, picture id and
 * count. Giving sends PuzzleGive for ACT_PUZZLE to the requester's uid. A reply with nonzero gold
 * counts as success and leads to a list refresh, added money, a save and a success warning. A
 * reply with zero gold shows a failure warning.
 */
using UnityEngine;
using UnityEngine.UI;

using NetEngine;

public class Pfb_PublishPuzzleList_Item : MonoBehaviour {

    public Text text_headName;
    public Text text_name;
    public Text text_picId;
    public Text text_have;

    DataPublishPuzzleListItem data;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(DataPublishPuzzleListItem _data){
        data = _data;
        text_headName.text = "玩家头像"+ _data.face;
        text_name.text = _data.reqNickname;
        text_picId.text = "" + _data.pic;
        text_have.text = "拥有："+ _data.count;
    }

    public void OnClick_PuzzleGive() {
        Messager.Instance.PuzzleGive(NetEngineManager.ACT_PUZZLE, data.reqUid, OnPuzzleGiveSuccess, null);
    }

    void OnPuzzleGiveSuccess(string s) {
        DataPuzzleGive give = NetEngine.JsonParser.ToObject<DataPuzzleGive>(s);
        if (give.gold != 0)
        {
            // The list is refreshed before the money is saved. The player info panel is refreshed
            // later, in OnSaveSuccess, once the save reply arrives.
            Main.instance.panel_publishPuzzleList.Init();
            PlayerManager.Instance.SelfInfo.userData.money += give.gold;
            Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess, null);
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "赠送成功！获得" + give.gold + "金币!");
        }
        else {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "赠送失败！");
        }
    }

    void OnSaveSuccess(string s) {
        Main.instance.panel_menu.panel_playerInfo.Init();
    }
}
