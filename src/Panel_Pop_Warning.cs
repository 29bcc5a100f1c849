using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_Warning : MonoBehaviour
{
    //--------------------------    初始化变量    --------------------------

    public Image img_warningBg;
    public Text text_warning;

    private Animator anim_pop_warning;

    //--------------------------    一级函数    --------------------------

    private void Awake()
    {
        anim_pop_warning = transform.GetComponent<Animator>();
        anim_pop_warning.Play("PopWarningNew");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //--------------------------    二级函数    --------------------------

    public void ShowWarning(int type, string _warning)
    {
        text_warning.text = _warning;

        string[] _tmp = _warning.Split('\n');
        Debug.Log("_tmp : " + _tmp.Length);
        int _maxLen = 1;
        int _hight = _warning.Length;
        if (_tmp.Length > 0)
        {
            _maxLen = _tmp.Length;
            _hight = 0;
            for (int i = 0; i < _tmp.Length; i++)
            {
                if (_tmp[i].Length >= _hight)
                {
                    _hight = _tmp[i].Length;
                }
            }
        }

        RectTransform _rect = img_warningBg.gameObject.GetComponent<RectTransform>();
        float _sizeY = 60 + 30 * _maxLen;
        float _sizeX = 60 + _hight * 30;
        _rect.sizeDelta = new Vector2(_sizeX, _sizeY);

        switch (type)
        {
            case 0:
                anim_pop_warning.Play("PopWarning0_On");
                break;
            case 1:
                anim_pop_warning.Play("PopWarning1_On");
                break;
            case 2:
                anim_pop_warning.Play("PopWarning2_On");
                break;
        }
    }

    public void WarningCloseEvent()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
