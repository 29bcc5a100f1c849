/*
 * Drives a confirm dialog. initPopUp fills the text, shows the object, stores the yes/no callbacks
 * and re-enables both buttons. The click handlers run the matching callback at most once, clear
 * it, and start the close animation by setting the Animator integer PopUpState to 1. Hiding
 * happens later, when Event_Close deactivates the object, so the panel stays visible while the
 * close animation plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_PopUp : MonoBehaviour
{
    public delegate void OnYes();

    public delegate void OnNo();

    //--------------------------    初始化变量    --------------------------

    public Text text_title;
    public Text text_tisp;
    public Button button_close;
    public Button button_yes;
    public Button button_no;

    public OnYes onYes;
    public OnNo onNo;

    private Animator anim_popup;

    //--------------------------    一级函数    --------------------------
    private void Awake()
    {
        anim_popup = transform.GetComponent<Animator>();
        // Every instance starts with PopUpState 0, the value that BtnClose later changes to 1.
        anim_popup.SetInteger("PopUpState", 0);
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
    public void initPopUp(string _title, string _tisp, OnYes oy = null, OnNo on = null)
    {
        text_title.text = _title;
        text_tisp.text = _tisp;
        gameObject.SetActive(true);

        onYes = oy;
        onNo = on;
        button_yes.enabled = true;
        button_no.enabled = true;
    }
    /// <summary>
    /// This overload takes no title, so text_title keeps whatever an earlier call wrote there.
    /// </summary>
    public void initPopUp( string tisp, OnYes oy = null, OnNo on = null)
    {
        gameObject.SetActive(true);

        onYes = oy;
        onNo = on;
        button_yes.enabled = true;
        button_no.enabled = true;

        text_tisp.text = tisp;
    }

    public void OnClick_OK()   
    {
        if (onYes != null)
        {
            Debug.Log("OnClick_OK");
            // Disabling the Button component and clearing onYes afterwards keeps a second click
            // during the close animation from running the callback again.
            button_yes.enabled = false;
            onYes();
            onYes = null;
        }
        BtnClose();
    }
    public void OnClick_Close()
    {
        if (onNo != null)
        {
            button_no.enabled = false;
            onNo();
            onNo = null;
            BtnClose();
        }
        else 
        {
            BtnClose();
        }
    }

    public void BtnClose()
    {
        anim_popup.SetInteger("PopUpState", 1);
    }

    public void Event_Open()
    {

    }

    public void Event_Close()
    {
        gameObject.SetActive(false);
    }
}
