/*
 * Shows a short-lived warning banner. Awake starts the PopWarningNew animation. ShowWarning sets
 * the message, resizes the background image to fit the text and plays one of three entry
 * animations chosen by type. WarningCloseEvent hides and destroys the object, so each instance is
 * single-use.
 */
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

        string[] _lines = _warning.Split('\n');
        Debug.Log("_lines : " + _lines.Length);
        int _lineCount = 1;
        int _maxLineLength = _warning.Length;
        if (_lines.Length > 0)
        {
            _lineCount = _lines.Length;
            _maxLineLength = 0;
            for (int i = 0; i < _lines.Length; i++)
            {
                if (_lines[i].Length >= _maxLineLength)
                {
                    _maxLineLength = _lines[i].Length;
                }
            }
        }

        RectTransform _rect = img_warningBg.gameObject.GetComponent<RectTransform>();
        // The background grows by 30 units per line and by 30 per character of the longest line,
        // plus 60 padding on each axis. For "ab", newline, "cdef" that is 2 lines and 4
        // characters, giving 180 wide by 120 high.
        float _sizeY = 60 + 30 * _lineCount;
        float _sizeX = 60 + _maxLineLength * 30;
        _rect.sizeDelta = new Vector2(_sizeX, _sizeY);

        // A type other than 0, 1 or 2 still applies the text and size but plays no entry
        // animation.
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
        // Because the object is destroyed rather than only hidden, it cannot be shown again, and a
        // new instance is needed.
        Destroy(gameObject);
    }
}
