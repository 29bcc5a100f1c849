/*
 * Selectable puzzle tile. Init clears its highlight and stores its index, and a click reports that
 * index to Main's panel_publishPuzzle through SetPublishChoose.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pfb_PublishPuzzle_Item : MonoBehaviour {

    public Image img_choose;
    public int puzzleIndex = 0;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int index) {
        SetChoose(false);
        puzzleIndex = index;
    }

    /// <summary>
    /// The highlight img_choose is shown only when _isChoose is true.
    /// </summary>
    public void SetChoose(bool _isChoose) {
        if (_isChoose)
        {
            img_choose.gameObject.SetActive(true);
        }
        else {
            img_choose.gameObject.SetActive(false);
        }
    }

    public void OnClick_Choose() {
        Main.instance.panel_publishPuzzle.SetPublishChoose(puzzleIndex);
    }
}
