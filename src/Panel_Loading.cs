/*
 * Loads a scene in the background while a bar and a percentage count up. initLoadingData resets
 * the display to 0, starts an async load of the scene for the given id, and runs LoadingScene,
 * which holds back scene activation until the bar reaches 100.
 */
using NetEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_Loading : MonoBehaviour {

    public Text TextValue;
    public Image ImageLoadingBar;
    private AsyncOperation op;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void initLoadingData(int _sceneID)
    {
        setProgressValue(0);
        switch (_sceneID)
        {
            case LoadingManager.SCENE_LOGO:
                op = Application.LoadLevelAsync("Scene_Logo");
                break;
            case LoadingManager.SCENE_MAINMENU:
                op = Application.LoadLevelAsync("Scene_MainMenu");
                break;
            case LoadingManager.SCENE_GAME:
                op = Application.LoadLevelAsync("Scene_Game");
                break;
            default:
                break;
        }
        StartCoroutine(LoadingScene());
    }

    void setProgressValue(int value)
    {
        // value is a percentage: 45 gives a fill of 0.45 and the text 45%.
        ImageLoadingBar.fillAmount = value/100f;
        TextValue.text = value+"%";
    }


    IEnumerator LoadingScene()
    {
        int displayProgress = 0;
        int toProgress = 0;
        // While activation is held back, Unity stops reporting progress at 0.9, so the first loop
        // waits only until that value.
        op.allowSceneActivation = false;

        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
            // The bar moves one percent per frame toward the reported progress, so it never jumps.
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                setProgressValue(displayProgress);
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }
        // Once loading reaches 0.9, the bar finishes to 100 at one percent per frame before the
        // scene is allowed to switch.
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            setProgressValue(displayProgress);
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;
    }
}
