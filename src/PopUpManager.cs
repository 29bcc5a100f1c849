/*
 * Keeps one scene-surviving instance that builds a Panel_PopUp under the UI canvas and passes
 * popup requests to it, with text and optional yes and no callbacks. The static constructor
 * creates the object and Awake sets instance. InitData must run before either ShowPopUp, since
 * both use popup directly.
 */
using UnityEngine;

/// <summary>
/// 弹出框管理器
/// </summary>
public class PopUpManager : MonoBehaviour {

    public static PopUpManager instance;
    public Panel_PopUp popup;

    public const int POP_TYPE0 = 0;
    public const int POP_TYPE1 = 1;

    static PopUpManager()
    {
        if (null == instance)
        {
            GameObject g = new GameObject("PopUpManager");
            DontDestroyOnLoad(g);
            instance = g.AddComponent<PopUpManager>();
        }
    }
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 加载弹出框
    /// </summary>
    public void InitData()
    {
        // Builds the popup once per canvas tagged "_UICanvas". With several matches the last one
        // is kept.
        if (popup == null)
        {
            Canvas[] canvas = GameObject.FindObjectsOfType<Canvas>();
            for (int i = 0; i < canvas.Length; i++)
            {
                if (canvas[i].tag.Equals("_UICanvas"))
                {
                    GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("NetEngine/Panel_PopUp"));
                    Transform ts = canvas[i].transform;
                    g.transform.SetParent(ts, false);
                    popup = g.transform.GetComponent<Panel_PopUp>();
                    // Built hidden. The ShowPopUp methods do not activate it, so showing is left
                    // to initPopUp.
                    popup.gameObject.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// This overload passes a title. The one below passes only the message text.
    /// </summary>
    public void ShowPopUp(string _title, string _tisp, Panel_PopUp.OnYes oy = null, Panel_PopUp.OnNo on = null)
    {
        popup.initPopUp(_title, _tisp, oy, on);
    }

    public void ShowPopUp(string tisp, Panel_PopUp.OnYes oy = null, Panel_PopUp.OnNo on = null)
    {
        popup.initPopUp(tisp, oy, on);
    }
}
