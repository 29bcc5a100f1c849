/*
 * Runs the in-game HUD: score and coin labels, an ammo display and three score lines for the best
 * score, the last score and a moving next target. Init wires score and coin updates from
 * PlayManager and PropManager. Show resets the labels and lines for a new round and, for players
 * whose best score is under 100, pauses time behind a guide button that resumes it when pressed.
 * Update repositions the lines and moves the next target forward as the score passes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using gungame;
using NetEngine;

public class PanelGame : IScreen {

    Text textScore;
    Text textCoin;
    Text textGuide;

    ItemScoreLine itemBestScoreLine;
    ItemScoreLine itemLastScoreLine;
    ItemScoreLine itemNextScoreLine;

    Button buttonGuide;

    ItemAmmo itemAmmo;

    public override void Init(GameObject item)
    {
        itemBestScoreLine = item.addComponent<ItemScoreLine>("ItemBestScore");
        itemLastScoreLine = item.addComponent<ItemScoreLine>("ItemLastScore");
        itemNextScoreLine = item.addComponent<ItemScoreLine>("ItemNextScore");

        GameObject root = item.getGameObject("Root");
        textScore = item.getComponent<Text>("Text_Score");
        textCoin = root.getComponent<Text>("Coin/Text_Number");
        buttonGuide = item.getComponent<Button>("Button_Guide");
        textGuide = buttonGuide.gameObject.getComponent<Text>("Text");

        itemAmmo = root.addComponent<ItemAmmo>("Item_Ammo");

        InitTexts();
        InitEvents();

        PlayManager.Instance.SetUpdateScoreEvent(UpdateScore);
        PropManager.Instance.SetOnCoinChangedEvent(UpdateCoin);
    }

    int nextScoreLineTarget;
    int nextScore;
    private void Update()
    {
        itemBestScoreLine.UpdatePosition();
        itemLastScoreLine.UpdatePosition();
        itemNextScoreLine.UpdatePosition();

        nextScoreLineTarget = itemNextScoreLine.GetTargetScore();
        // The next line moves once the score passes it by more than 10: by 50 while the target is
        // below 200, else by 100. With a target of 50 and a score of 61, 61 - 50 = 11 > 10, so the
        // new target is 100; each call advances it at most one step.
        if (PlayManager.Instance.GetScore() - nextScoreLineTarget > 10)
        {
            nextScore = nextScoreLineTarget < 200 ? 50 : 100;
            itemNextScoreLine.InitValue(new ItemScoreLine.Data(string.Empty, nextScoreLineTarget + nextScore));
        }
    }

    public override void InitValue(object data)
    {
        
    }

    void InitEvents()
    {
        buttonGuide.onClick.AddListener(delegate()
        {
            buttonGuide.gameObject.SetActive(false);
            Time.timeScale = 1;
        });
    }

    public override void Show()
    {
        BGMManager.Small();

        textScore.text = "0";
        itemBestScoreLine.InitValue(new ItemScoreLine.Data(StrData.GetStr(STR.BEST_SCORE_INGAME) + ": ", NetEngine.PlayerManager.Instance.SelfInfo.userData.score));
        itemLastScoreLine.InitValue(new ItemScoreLine.Data(StrData.GetStr(STR.LAST_SCORE) + ": ", PlayManager.Instance.GetLastScore()));
        // The next target line starts at 50 each round, and Update moves it from there.
        itemNextScoreLine.InitValue(new ItemScoreLine.Data(string.Empty, 50));

        int defaultMax = PlayManager.Instance.GetGunController().GetAmmoMax();
        ItemAmmo.Data data = new ItemAmmo.Data(defaultMax);
        itemAmmo.InitValue(data);

        if (NetEngine.PlayerManager.Instance.SelfInfo.userData.score < 100)
        {
            buttonGuide.gameObject.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            buttonGuide.gameObject.SetActive(false);
        }
    }

    public override void Hide()
    {
        
    }

    void InitTexts()
    {
        textCoin.text = MyGame.currency.GetCount(CurrencyID.Coin) + string.Empty;
        textGuide.text = StrData.GetStr(STR.GUIDE);
    }

    void UpdateScore(int score)
    {
        textScore.text = score.ToString();
    }

    void UpdateCoin(int coin)
    {
        textCoin.text = coin.ToString();
    }
}
