/*
 * One row of the season reward list. It shows the grading name, gold, energy and items. Claiming
 * sends MatchAwardGet, then adds the gold to local money and saves the player info. After the save
 * reply it refreshes the player info panel and the match-end panel.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Pfb_MatchAward_Item : MonoBehaviour {

    public Text text_gradingName;
    public Text text_gold;
    public Text text_energy;
    public Text text_items;

    public Button btn_get;
    DataMatchAward matchAward;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(DataMatchAward _data) {
        matchAward = _data;

        text_gradingName.text = matchAward.gradingName;
        text_gold.text = "" + matchAward.awardInfo.gold;
        text_energy.text = "" + matchAward.awardInfo.energy;
        if (matchAward.awardInfo.awardItems.Length > 0)
        {
            text_items.text = "";
            for (int i = 0; i < matchAward.awardInfo.awardItems.Length; i++)
            {
                // Each item is written as "id:num|". For example, items (3,2) and (7,1) give
                // "3:2|7:1|".
                text_items.text = text_items.text + "" + matchAward.awardInfo.awardItems[i].itemId + ":" + matchAward.awardInfo.awardItems[i].itemNum + "|";
            }
        }
        else {
            text_items.text = "无";
        }
    }

    public void OnClick_Get() {
        // Passes null as the third argument to MatchAwardGet.
        Messager.Instance.MatchAwardGet(matchAward.gradingName, OnMatchAwardGetSuccess, null);
    }

    void OnMatchAwardGetSuccess(string s) {
        // Only the gold is added locally. Energy and items are not changed here.
        PlayerManager.Instance.SelfInfo.userData.money += matchAward.awardInfo.gold;
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess, null);
    }

    void OnSaveSuccess(string s){
        PlayerInfo info = JsonParser.ToObject<PlayerInfo>(s);

        Main.instance.panel_menu.panel_playerInfo.Init();
        Main.instance.panel_matchEnd.Init();
    }
}
