/*
 * Keeps one scene-surviving instance that builds Obj_Warning under the UI canvas and passes each
 * warning's type and text to it. The static constructor creates the object and Awake sets
 * instance. InitData must run before ShowWarning, since warning is used with no null check.
 */
using UnityEngine;

public class WarningManager : MonoBehaviour {

    public static WarningManager instance;

    public Obj_Warning warning;
    public static bool NoHide = false;

    /// <summary>
    /// These type values are static ints, not consts, so they cannot be used as switch case labels.
    /// </summary>
    public static int WARNING_TYPE_0 = 0;
    public static int WARNING_TYPE_1 = 1;
    public static int WARNING_TYPE_2 = 2;
    static WarningManager()
    {
        if (null == instance)
        {
            GameObject g = new GameObject("WarningManager");
            DontDestroyOnLoad(g);
            instance = g.AddComponent<WarningManager>();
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
        // Builds the container once per canvas tagged "_UICanvas". With several matches the last
        // one is kept.
        if (warning == null)
        {
            Canvas[] canvas = GameObject.FindObjectsOfType<Canvas>();
            for (int i = 0; i < canvas.Length; i++)
            {
                if (canvas[i].tag.Equals("_UICanvas"))
                {
                    GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("NetEngine/Obj_Warning"));
                    Transform ts = canvas[i].transform;
                    g.transform.SetParent(ts, false);
                    warning = g.transform.GetComponent<Obj_Warning>();
                    // Unlike the other managers, this leaves the container active, because each
                    // warning is a child panel created when it is needed.
                    warning.gameObject.SetActive(true);
                }
            }
        }
    }
    public void ShowWarning(int type, string _warning)
    {
        warning.ShowWarning(type, _warning);
    }
}
