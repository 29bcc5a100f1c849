using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_Enemy_Item : MonoBehaviour
{
    public Text text_num;
    public Text text_headName;
    public Text text_name;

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
    }

    /// <summary>
    /// The head label is built from the face number, and count fills text_num as a plain number.
    /// </summary>
    public void Init(DataEnemy _data)
    {
        text_headName.text = "玩家头像" + _data.face;
        text_name.text = _data.nickname;
        text_num.text = string.Empty + _data.count;
    }
}
