/*
 * A marker for a target score that appears near the player's current score. Init hides it, and
 * UpdatePosition must be called repeatedly to show, move or hide it.
 */
using gungame;
using UnityEngine;
using UnityEngine.UI;

public class ItemScoreLine : IScreen
{
    public class Data
    {
        public string info;
        public int targetScore;

        public Data(string info, int targetScore)
        {
            this.info = info;
            this.targetScore = targetScore;
        }
    }

    private Text textInfo;
    private RectTransform rect;

    private int targetScore;

    public override void Init(GameObject item)
    {
        rect = GetComponent<RectTransform>();
        textInfo = UIUtils.getComponent<Text>(item, "Text");
        gameObject.SetActive(false);
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        targetScore = data.targetScore;
        
        if (textInfo != null)
        {
            textInfo.text = data.info + data.targetScore;
        }
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }

    public void UpdatePosition(int score)
    {
        targetScore = score;
        UpdatePosition();
    }

    public void UpdatePosition()
    {   
        Vector3 currentScore = Vector3.up * PlayManager.Instance.GetScore();
        Vector3 target = Vector3.up * targetScore;
        // Both vectors lie on the y axis, so the distance is the absolute difference of the two
        // scores.
        float distance = Vector3.Distance(currentScore, target);
        // Example: a score of 95 and a target of 100 give a distance of 5, so the marker shows. A
        // target of 15 never shows, however close the score gets.
        if (distance <= 10 && targetScore > 20)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            // The marker goes to the screen point for a world height equal to the target score,
            // converted through the main camera.
            rect.anchoredPosition = UIUtils.WorldToUI(Camera.main, Vector3.up * targetScore);
        }
        else if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    public int GetTargetScore()
    {
        return targetScore;
    }
}
