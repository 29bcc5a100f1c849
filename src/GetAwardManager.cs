/*
 * Keeps one scene-surviving instance that builds the reward popup Obj_GetAward under the canvas
 * tagged "_UICanvas" and shows it with reward data. The static constructor creates the object.
 * Unlike the other managers here, this one sets instance in Start. InitData must run before Show,
 * since Show uses getAward directly.
 */
using UnityEngine;
using NetEngine;


/// <summary>
/// 获得奖励管理器
/// </summary>
public class GetAwardManager : MonoBehaviour {
    public static GetAwardManager instance;

    public Obj_GetAward getAward;

    static GetAwardManager()
    {
        if (null == instance)
        {
            GameObject g = new GameObject("GetAwardManager");
            DontDestroyOnLoad(g);
            instance = g.AddComponent<GetAwardManager>();
        }
    }
    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void InitData()
    {
        // Builds the popup once per canvas tagged "_UICanvas". With several matches the last one
        // is kept, and with none the field stays null.
        if (getAward == null)
        {
            Canvas[] canvas = GameObject.FindObjectsOfType<Canvas>();
            for (int i = 0; i < canvas.Length; i++)
            {
                if (canvas[i].tag.Equals("_UICanvas"))
                {
                    GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("NetEngine/Obj_GetAward"));
                    Transform ts = canvas[i].transform;
                    g.transform.SetParent(ts, false);
                    getAward = g.transform.GetComponent<Obj_GetAward>();
                    getAward.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Activates the popup before Init, so the item list is filled on an active object.
    /// </summary>
    public void Show(DataAward data) {
        getAward.gameObject.SetActive(true);
        getAward.Init(data);
    }
}
