using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 场景切换与小菊花
/// </summary>
public class Obj_Loading : MonoBehaviour
{
    public Panel_Loading panel_loading;

    public Panel_Pop_Loading pop_loading;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the root is activated here. ShowLoading and ShowPanelLoading switch each panel on when
    /// needed.
    /// </summary>
    public void initData()
    {
        this.gameObject.SetActive(true);
        panel_loading.gameObject.SetActive(false);
        pop_loading.gameObject.SetActive(false);


    }
}
