/*
 * Container under the UI canvas that creates a new Panel_Pop_Warning child for every warning,
 * passing the type and the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Obj_Warning : MonoBehaviour {

    public Text text_warning;

	void Awake () {
	    
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowWarning(int type, string _warning)
    {
        // A fresh instance is made on each call, so several warnings can be shown at once.
        GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("NetEngine/Panel_Pop_Warning"));
        g.transform.SetParent(transform, false);
        g.GetComponent<Panel_Pop_Warning>().ShowWarning(type,_warning);
    }
}
