/*
 * Shows activity banners one at a time. Init collects every activity with an image URL and
 * downloads them strictly in sequence through DownManager: each finished download is loaded from
 * disk into a sprite by a coroutine, and Update starts the next download only after that sprite is
 * ready. The first banner appears as soon as it loads, and the close button steps to the next
 * banner, hiding the panel after the last.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using NetEngine;

public class Panel_ActivityImage : MonoBehaviour 
{

    public Text text_name;
    public Image img_activity;//活动图片

    private int showActivityIndex;//展示活动下标

    /// <summary>
    /// Entries here, sprite_downImg and isDown share one index; each entry's downIndex maps back to
    /// its position in datas.
    /// </summary>
    private List<DownFile> downFileList;//活动返回的下载图片数量 下标从0开始
    private int downIndex;//正在下载下标
    private int downMaxIndex;//需要下载数量
    private Sprite[] sprite_downImg;//下载的活动图片
    private bool[] isDown;//是否下载完成
    private DataActivity[] datas;//服务器返回的数据集
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Waits for the current image to finish converting before starting the next; the minus one
        // stops after the last entry, e.g. with 3 images downIndex goes 0, 1, 2 and then stays.
        if (downIndex < downMaxIndex - 1 && isDown[downIndex])
        {
            downIndex++;
            DownManager.instance.InitDown(downFileList[downIndex].downUrl, downFileList[downIndex].downFolder, downFileList[downIndex].downFileName, new DownManager.OnDown(OnDown), new DownManager.OnDownComplete(OnDownOneComplete));
        }
	}

    public void Init(DataActivity[] _datas)
    {
        datas = _datas;
        showActivityIndex = 0;
        downFileList = new List<DownFile>();
        downIndex = 0;
        downMaxIndex = 0;
        for (int i = 0; i < datas.Length; i++)
        {
            // Activities without an image are skipped, so for datas [A without image, B, C] the
            // list holds B with downIndex 1 and C with downIndex 2.
            if (datas[i].img != null && !datas[i].img.Equals(string.Empty))
            {
                DownFile downFile = new DownFile();
                downFile.downIndex = i;
                downFile.downUrl = datas[i].img;
                downFile.downFolder = "/ActivityImg";
                string[] tempArray = downFile.downUrl.Split('/');
                // The file is saved under the last path segment of its URL.
                downFile.downFileName = tempArray[tempArray.Length - 1];
                downMaxIndex++;
                downFileList.Add(downFile);
            }
        }

        if (downMaxIndex > 0)
        {
            sprite_downImg = new Sprite[downMaxIndex];
            isDown = new bool[downMaxIndex];
            DownManager.instance.InitDown(downFileList[downIndex].downUrl, downFileList[downIndex].downFolder, downFileList[downIndex].downFileName, new DownManager.OnDown(OnDown), new DownManager.OnDownComplete(OnDownOneComplete));
        }
    }

    public bool isHaveActivityImg()
    {
        // True once Init has allocated sprite slots, which happens as soon as any activity has an
        // image, before any download completes.
        bool result = false;
        if(sprite_downImg != null && sprite_downImg.Length > 0)
        {
            result = true;
        }
        return result;
    }

    public void OnDown(string _s, float _f)
    {
        Debug.Log("正在下载" + downIndex + ":" + _s);
    }

    public void OnDownOneComplete()
    {
        string path = string.Empty;
        // Reads the file from the persistent data path plus the entry's folder and file name.
        path = Application.persistentDataPath + downFileList[downIndex].downFolder + "/" + downFileList[downIndex].downFileName;
        StartCoroutine(LoadImage(downIndex, path));
    }
    private IEnumerator LoadImage(int index, string iconSavePath)
    {
        Debug.Log("LoadIcon " + iconSavePath);

        isDown[index] = false;
        WWW www = new WWW("file://" + iconSavePath);
        while (!www.isDone)
        {
            yield return 0;
        }
        Texture2D newTexture = www.texture;
        www.Dispose();
        // The zero pivot anchors the sprite at its bottom-left corner.
        sprite_downImg[index] = Sprite.Create(newTexture, new Rect(0, 0, newTexture.width, newTexture.height), Vector2.zero);
        isDown[index] = true;

        // Only the first banner is displayed on load; later ones are shown when the player steps
        // to them.
        if (index == 0)
        {
            showActivityIndex = 0;
            text_name.text = datas[downFileList[showActivityIndex].downIndex].name;
            img_activity.overrideSprite = sprite_downImg[index];
        }
    }
    //关闭按钮事件
    public void OnClick_Close()
    {
        // Steps through banners in download order; the next banner's sprite slot is still null if
        // its image has not loaded yet.
        if (showActivityIndex < sprite_downImg.Length - 1)
        {
            showActivityIndex++;
            text_name.text = datas[downFileList[showActivityIndex].downIndex].name;
            img_activity.overrideSprite = sprite_downImg[showActivityIndex];
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    //查看活动事件
    public void OnClick_GoToActivity()
    {
        switch(datas[downFileList[showActivityIndex].downIndex].type)
        {
            case NetEngineManager.ACT_TYPE_PUZZLE : Main.instance.ShowPanelActivityPuzzle(datas[downFileList[showActivityIndex].downIndex].activityId);
            break;
            case NetEngineManager.ACT_TYPE_LADDER : Main.instance.panel_menu.OnClick_Match();
            break;
            case NetEngineManager.ACT_TYPE_TARGETCOMPLETE: Main.instance.ShowActivityMission(datas[downFileList[showActivityIndex].downIndex].activityId);
            break;
            case NetEngineManager.ACT_TYPE_TOP: Main.instance.ShowActivityRank(datas[downFileList[showActivityIndex].downIndex].activityId);
            break;
        }
        // After opening the target panel, the banners advance or close just as with the close
        // button; an unmatched type opens nothing.
        OnClick_Close();
    }
}
