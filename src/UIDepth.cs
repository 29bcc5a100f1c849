/*
 * Sets drawing order in one of two ways. For a UI object it makes sure there is a Canvas (adding
 * one if needed) and gives it overrideSorting with sortingOrder. For a non-UI object it sets
 * sortingOrder on every Renderer on this object and its children. Start applies the order field,
 * and setOreder applies a new value the same way.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {

    public int order;
    public bool isUI = true;

    // Use this for initialization
    void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();

            if (null == canvas)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }

            // Without overrideSorting, a nested Canvas would not use its own sortingOrder.
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            // By default GetComponentsInChildren includes this object and skips inactive children.
            Renderer[] renderers = GetComponentsInChildren<Renderer>();

            foreach (Renderer r in renderers)
            {
                r.sortingOrder = order;
            }
        }
    }
	
	/// <summary>
	/// The order field is not updated, so it keeps the value Start used.
	/// </summary>
	public void setOreder(int _oreder){
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();

            if (null == canvas)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }

            canvas.overrideSorting = true;
            canvas.sortingOrder = _oreder;
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();

            foreach (Renderer r in renderers)
            {
                r.sortingOrder = _oreder;
            }
        }
    }
}
