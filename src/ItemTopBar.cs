/*
 * Keeps the top bar's coin, gem and best-score labels in step with the player's data. Init fills
 * them once from the player's user data, then hands UpdateCurrency and UpdateScore to
 * MyGame.currency and MyGame.analytics, so later changes rewrite the labels.
 */
using UnityEngine;
using UnityEngine.UI;
using gungame;
using NetEngine;

public class ItemTopBar : IScreen {

    Text textCoin;
    Text textGem;
    Text textScore;

    public override void Init(GameObject item)
    {
        GameObject root = item.gameObject.getGameObject("Root");
        textCoin = root.getComponent<Text>("Coin/Text_Number");
        textGem = root.getComponent<Text>("Gem/Text_Number");
        textScore = root.getComponent<Text>("Text_Score");

        // The labels are filled before the events are hooked, so they are right even if no change
        // event ever comes.
        UpdateCurrency();
        UpdateScore();

        MyGame.currency.SetOnCurrencyChangeEvent(UpdateCurrency);
        MyGame.analytics.SetOnUpdateScoreEvent(UpdateScore);
    }

    void UpdateCurrency()
    {
        textCoin.text = PlayerManager.Instance.SelfInfo.userData.money.ToString();
        textGem.text = PlayerManager.Instance.SelfInfo.userData.demond.ToString();
    }

    void UpdateScore()
    {
        textScore.text = StrData.GetStr(STR.BEST_SCORE) + ": " + PlayerManager.Instance.SelfInfo.userData.score;
    }

    public override void InitValue(object data)
    {

    }

    public override void Show()
    {
    
    }

    public override void Hide()
    {
        
    }
}
