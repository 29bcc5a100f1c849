/*
 * Rank row shown in one of two modes: a spacer, or a player entry with rank, face, nickname and
 * point. Awake hides both parts, and Init turns one of them on.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Pfb_Rank_Item : MonoBehaviour {

    [SerializeField]
    public GameObject obj_player, obj_space;

    public Text text_num;
    public Text text_headName;
    public Text text_name;
    public Text text_point;

    void Awake(){
        obj_player.SetActive(false);
        obj_space.SetActive(false);
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(DataRank _data ,bool _showSpace) {
        // When _showSpace is true, _data is not read, so it may be null. Init only activates
        // parts, so a second Init in the other mode leaves both shown.
        if (_showSpace)
        {
            obj_space.SetActive(true);
        }
        else {
            obj_player.SetActive(true);
            text_num.text = "" + _data.rank;
            text_headName.text = "玩家头像" + _data.face;
            text_name.text = _data.nickname;
            text_point.text = "" + _data.point;
        }
    }
}
