/*
 * Loading popup whose label text is set through SetLoadingLabel.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_Pop_Loading : MonoBehaviour {
	public Text label;

	// Use this for initialization
	void Start () {
		
	}

	public void ShowLoading()
	{

	}

	public void HideLoading(){
		
	}

	public void SetLoadingLabel(string text)
	{
        label.text = text;
	}
}
