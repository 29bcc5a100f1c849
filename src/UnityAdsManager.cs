/*
 * Shows Unity Ads rewarded videos and calls back only when one is watched to the end. In Awake the
 * component keeps itself across scene loads, stores itself as the static Instance, and initializes
 * the SDK when it is supported. The static CanShow and Show work through that instance, so one
 * must exist in a scene first.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
    private const string PLACEMENT_ID = "rewardedVideo";
    private string gameID = "YOUR_UNITY_ADS_GAME_ID";
    private static Action onWatchFinished;

    private static UnityAdsManager Instance;

    void Awake()
    {
        DontDestroyOnLoad(this);
        Instance = this;
        Init();
    }

    void Init()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameID);
            MyLog("isInitialized: " + Advertisement.isInitialized + "  gameID: " + gameID);
        }
    }

    public static bool CanShow()
    {
        // The debug switch hides ads without touching the SDK.
        if (gungame.GameDebug.Instance.HIDE_UNITY_AD)
        {
            return false;
        }
        if (!Advertisement.isInitialized)
        {
            // Retries initialization on demand, then reports whether the rewarded placement is
            // ready.
            Instance.Init();
        }
        return Instance.IsReady();
    }

    bool IsReady()
    {
        MyLog("isReady: rewardedVideo " + Advertisement.IsReady(PLACEMENT_ID));
        return Advertisement.IsReady(PLACEMENT_ID);
    }

    public static void Show(Action onFinished)
    {
        // Stored before the readiness check and replaced by each call; a skipped or failed ad
        // leaves it uncalled.
        onWatchFinished = onFinished;
        if (Instance.IsReady())
        {
            var options = new ShowOptions {
        resultCallback = result => { Instance.HandleShowResult(result); }
    };
            Advertisement.Show(options);
        } else {
            MyLog("No Video");
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                MyLog("The ad was successfully shown.");
                if (onWatchFinished != null) {
          onWatchFinished();
        }
                break;
            case ShowResult.Skipped:
                MyLog("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                MyLog("The ad failed to be shown.");
                break;
        }
    }

    static void MyLog(string message)
    {
    }
}
