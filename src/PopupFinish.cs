/*
 * Game-over popup. Show plays a sound, writes the current and best scores, and starts a countdown
 * only when an ad can be shown. During the countdown only the continue button is visible. Update
 * drains the countdown image over CD seconds, and when it empties, Countdown(false) swaps the
 * continue button for the accept button. Accept resets play and reopens the main panel. Continue
 * shows an ad with ContinueGame as its callback, which replays the game and removes the popup.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;

public class PopupFinish : gungame.IScreen
{
    private Text textScore;
    private Text textScoreMax;
    private Image imageCountdown;
    private Button buttonAccept;
    private Button buttonContinue;

    private float timeCount;
    private bool isCountdown;
    /// <summary>
    /// Length of the continue countdown in seconds; Update divides elapsed time by it.
    /// </summary>
    public float CD = 5f;

    public PopupFinish()
    {
    }

    public override void Init(GameObject item)
    {
        textScore = gungame.UIUtils.getComponent<Text>(item, "Text_Score");
        textScoreMax = gungame.UIUtils.getComponent<Text>(item, "Text_ScoreMax");
        imageCountdown = gungame.UIUtils.getComponent<Image>(item, "Countdown/FG");
        buttonAccept = gungame.UIUtils.getComponent<Button>(item, "Button_Accept");
        buttonContinue = gungame.UIUtils.getComponent<Button>(item, "Button_Continue");

        InitStrs();
        InitEvents();
    }

    private void InitStrs()
    {
    }

    private void UpdateStr()
    {
        int score = PlayManager.Instance.GetScore();
        int max = PlayerManager.Instance.SelfInfo.userData.score;
        // The best score shown is never below the current run's score, so a new record is
        // displayed as the best even though the stored score is not changed here.
        if (score > max)
        {
            max = score;
        }
        textScore.text = score.ToString();
        textScoreMax.text = gungame.StrData.GetStr(STR.BEST_SCORE) + ": " + max;
    }

    public override void InitValue(object data)
    {
    }

    private void InitEvents()
    {
        buttonAccept.onClick.AddListener(delegate ()
        {
            MyGame.soundManager.playButtonDefault();

            // OnReset is passed as the reset's callback, so the popup is removed and the main
            // panel shown only when PlayManager invokes it.
            PlayManager.Instance.Reset(OnReset);
        });

        buttonContinue.onClick.AddListener(delegate ()
        {
            MyGame.soundManager.playButtonDefault();

            UnityAdsManager.Show(ContinueGame);
        });
    }

    private void OnReset()
    {
        Remove();

        MyGame.uiManager.ShowPanel(UIConst.PANEL_MAIN);
    }

    private void ContinueGame()
    {
        PlayManager.Instance.Replay();
        
        Remove();
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
        MyGame.soundManager.playSound(gungame.SoundType.Cry);
        UpdateStr();
        // When no ad can be shown, the countdown is skipped and only the accept button appears.
        Countdown(UnityAdsManager.CanShow());
    }

    private void Countdown(bool start)
    {
        // A full fill (1) lets Update start draining. A zero fill, together with isCountdown
        // false, keeps it idle.
        imageCountdown.fillAmount = start ? 1 : 0;
        timeCount = 0;
        isCountdown = start;
        buttonContinue.gameObject.SetActive(start);
        buttonAccept.gameObject.SetActive(!start);
    }

    private void Update()
    {
        if (isCountdown)
        {
            if (imageCountdown.fillAmount > 0)
            {
                timeCount += Time.deltaTime;
                // With CD = 5, after 2 seconds the fill is 1 - 2/5 = 0.6. The frame after it
                // reaches zero, the else branch ends the countdown.
                imageCountdown.fillAmount = 1 - timeCount / CD;
            }
            else
            {
                Countdown(false);
            }
        }
    }
}
