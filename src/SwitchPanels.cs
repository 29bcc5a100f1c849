/*
 * Toggle listener that shows Menu and hides Panel while the toggle is on, and does the reverse
 * when it is off. The Toggle must sit on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchPanels : MonoBehaviour 
{
	public GameObject Menu;
	public GameObject Panel;

	void Awake()
	{
		Toggle toggle = GetComponent<Toggle>();
		toggle.onValueChanged.AddListener(OnToggleClick);
	}

	public void OnToggleClick(bool isActive)
	{
		Menu.SetActive (isActive);
		Panel.SetActive (!isActive);
	}
}
