/*
 * Shows the end-of-season summary fetched from the server, plus at most one unclaimed grading
 * award, and lets the player type a match score to save. Init hides the award row and sends the
 * request. The reply fills the texts and shows the first award whose isGetAward is false. After a
 * score is saved, the player panel is refreshed and Init runs again to fetch the summary anew.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_MatchEnd : MonoBehaviour {
    public Button btn_close;
    public Button btn_update;
    public InputField input_score;
    public Pfb_MatchAward_Item pfb_matchAward;
    public Text text_seasonName;
    public Text text_maxGradingName;
    public Text text_maxGradingPoint;

    public DataMatchAwardInfo matchAwardInfo;
    int chooseIndex;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Init()
    {
        Messager.Instance.MatchAwardInfo(OnMatchAwardInfoSuccess);
        // Stays hidden until a reply finds an unclaimed award; if there is none, it remains
        // hidden.
        pfb_matchAward.gameObject.SetActive(false);
    }

    public void OnMatchAwardInfoSuccess(string s)
    {
        matchAwardInfo = JsonParser.ToObject<DataMatchAwardInfo>(s);
        text_seasonName.text = matchAwardInfo.seasonName;
        if (matchAwardInfo.maxGradingName != null)
        {
            text_maxGradingName.text = matchAwardInfo.maxGradingName;
        }
        else
        {
            // A fixed default title is shown when the server sends no grading name.
            text_maxGradingName.text = "新手";
        }
        text_maxGradingPoint.text = "" + matchAwardInfo.maxGradingPoint;

        if (matchAwardInfo.roleGradingsAwards.Length > 0)
        {
            for (int i = 0;i< matchAwardInfo.roleGradingsAwards.Length;i++)
            {
                // Only the first unclaimed award is shown, because break stops at it; later ones
                // appear after this one is claimed and the info is fetched again.
                if (!matchAwardInfo.roleGradingsAwards[i].isGetAward)
                {
                    pfb_matchAward.gameObject.SetActive(true);
                    Debug.Log("i : "+i);
                    pfb_matchAward.Init(matchAwardInfo.roleGradingsAwards[i]);
                    break;
                }
            }
        }
    }

    public void OnClick_Close()
    {
        this.gameObject.SetActive(false);
    }

    public void SetPublishChoose(int _index)
    {
    }

    public void OnClick_Update()
    {
        int score;
        // int.TryParse rejects blank and non-numeric text, so input such as "12a" shows a warning
        // and nothing is saved.
        if (input_score.text != null
            && input_score.text != string.Empty && int.TryParse(input_score.text, out score))
        {
            // The local profile is changed before the save request, so the uploaded record carries
            // the new score.
            PlayerManager.Instance.SelfInfo.matchValue = score;

            Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "请输入分数！");
        }
    }

    void OnSaveSuccess(string s)
    {
        PlayerInfo info = JsonParser.ToObject<PlayerInfo>(s);
        Main.instance.panel_menu.panel_playerInfo.Init();
        Init();
    }
}
