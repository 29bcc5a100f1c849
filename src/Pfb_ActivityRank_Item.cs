/*
 * One row of an activity ranking, showing either a player's rank, avatar label, name and points or
 * a spacer.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_ActivityRank_Item : MonoBehaviour
{
    public GameObject obj_player;
    public GameObject obj_space;

    public Text text_num;
    public Text text_headName;
    public Text text_name;
    public Text text_point;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
        // Both parts start hidden, so each Init call reveals only the one it chooses.
        obj_player.SetActive(false);
        obj_space.SetActive(false);
    }

    public void Init(DataTopGroupRank _data, bool _showSpace)
    {
        // For a spacer _data is never read, so it may be null.
        if (_showSpace)
        {
            obj_space.SetActive(true);
        }
        else
        {
            obj_player.SetActive(true);
            text_num.text = string.Empty + _data.rank;
            text_headName.text = "玩家头像" + _data.face;
            text_name.text = _data.nickname;
            text_point.text = string.Empty + _data.point;
        }
    }
}
