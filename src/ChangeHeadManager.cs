/*
 * Keeps one scene-surviving instance that builds the head-change popup under the UI canvas and
 * opens it. The static constructor creates a GameObject that survives scene loads and adds this
 * component to it. The component's Awake then sets instance again. InitData must run before
 * ShowChangeHead, because ShowChangeHead uses panel_changeHead with no null check.
 */
using UnityEngine;

public class ChangeHeadManager : MonoBehaviour {

    public static ChangeHeadManager instance;


    public Panel_Pop_ChangeHead panel_changeHead;
    static ChangeHeadManager()
    {
        if (null == instance)
        {
            GameObject g = new GameObject("ChangeHeadManager");
            DontDestroyOnLoad(g);
            instance = g.AddComponent<ChangeHeadManager>();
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

    public void InitData()
    {
        // This guard makes repeated calls do nothing once a panel exists.
        if (panel_changeHead == null)
        {
            // One panel is made for each canvas tagged "_UICanvas". If several canvases match, the
            // field keeps the last panel. If none match, the field stays null.
            Canvas[] canvas = GameObject.FindObjectsOfType<Canvas>();
            for (int i = 0; i < canvas.Length; i++)
            {
                if (canvas[i].tag.Equals("_UICanvas"))
                {
                    GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("NetEngine/Panel_Pop_ChangeHead"));
                    Transform ts = canvas[i].transform;
                    g.transform.SetParent(ts, false);
                    panel_changeHead = g.transform.GetComponent<Panel_Pop_ChangeHead>();
                    // The panel is built hidden and only appears through ShowChangeHead.
                    panel_changeHead.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The panel is activated before InitChangeHeadData runs, so the panel's setup runs on an
    /// active object.
    /// </summary>
    public void ShowChangeHead(int _headIndex, Panel_Pop_ChangeHead.OnClose _onClose = null) {
        panel_changeHead.gameObject.SetActive(true);
        panel_changeHead.InitChangeHeadData(_headIndex, _onClose);
    }
}
