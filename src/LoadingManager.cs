/*
 * Keeps one scene-surviving instance that builds Obj_Loading under the UI canvas and drives its
 * two parts. The small popup (pop_loading) is shown by ShowLoading and hidden by HideLoading. The
 * scene-loading panel is opened by ShowPanelLoading with a scene id such as SCENE_GAME.
 * ShowLoading sets the static flag NoHide. HideLoading hides the popup only while the flag is set
 * and clears it, so extra HideLoading calls do nothing.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour {
    public static LoadingManager instance;
    public Obj_Loading obj_loading;
    public Panel_Loading panel_loading;    
    public Panel_Pop_Loading pop_loading;

    public static bool NoHide = false;

    public const int SCENE_LOGO = 0;
    public const int SCENE_MAINMENU = 1;
    public const int SCENE_GAME = 2;
    
    static LoadingManager()
    {
        if (null == instance)
        {
            GameObject g = new GameObject("LoadingManager");
            DontDestroyOnLoad(g);
            instance = g.AddComponent<LoadingManager>();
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
    /// This lowercase initData works on this component's own panel fields and activates this
    /// object. The Show and Hide methods go through obj_loading's panels instead.
    /// </summary>
    public void initData() {
        this.gameObject.SetActive(true);
        panel_loading.gameObject.SetActive(false);
        pop_loading.gameObject.SetActive(false);


    }


    /// <summary>
    /// Creates obj_loading once. Its initData activates it and hides both of its panels, so nothing
    /// shows until a Show call.
    /// </summary>
    public void InitData()
    {
        if (obj_loading == null)
        {
            Canvas[] canvas = GameObject.FindObjectsOfType<Canvas>();
            for (int i = 0; i < canvas.Length; i++)
            {
                if (canvas[i].tag.Equals("_UICanvas"))
                {
                    GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("NetEngine/Obj_Loading"));
                    Transform ts = canvas[i].transform;
                    g.transform.SetParent(ts, false);
                    obj_loading = g.transform.GetComponent<Obj_Loading>();
                    obj_loading.initData();
                }
            }
        }
    }

    public void ShowLoading()
    {
        NoHide = true;
        // The popup is reached through obj_loading, so InitData must have found a tagged canvas
        // first.
        obj_loading.pop_loading.gameObject.SetActive(true);
    }
    public void HideLoading()
    {
        if (NoHide)
        {
            NoHide = false;
            obj_loading.pop_loading.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// For example, passing SCENE_GAME (2) activates the panel and hands it that id.
    /// </summary>
    public void ShowPanelLoading(int _sceneID) {
        obj_loading.panel_loading.gameObject.SetActive(true);
        obj_loading.panel_loading.initLoadingData(_sceneID);
    }

}
