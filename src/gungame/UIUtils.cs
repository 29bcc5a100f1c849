/*
 * Static helpers for UI setup: look up children by path relative to a GameObject, attach and
 * initialise an IScreen component on a child, and convert a world position to canvas-centred
 * coordinates.
 */
using UnityEngine.UI;
using UnityEngine;

namespace gungame
{
	public static class UIUtils
	{

		public static T getComponent<T>(this GameObject obj, string name)
		{
			// Transform.Find takes a slash-separated child path, such as "Countdown/FG". A missing
			// child yields default(T), which is null for component types.
			Transform t = obj.transform.Find (name);
			if (t != null) {
				return t.GetComponent<T>();
			}
			return default(T);
		}
		
		public static GameObject getGameObject(this GameObject obj, string name)
		{
			Transform t = obj.transform.Find (name);
			if (t != null) {
				return t.gameObject;
			}
			
			return null;
		}
		
		/// <summary>
		/// Adds T to the named child, calls Init with that child and calls InitValue only when data
		/// is non-null. The child must exist, because its result is used without a check.
		/// </summary>
		public static T addComponent<T>(this GameObject obj, string name, object data = null) where T : IScreen
		{
			GameObject item=getGameObject(obj,name);
			T comp=item.AddComponent<T>();
			comp.Init(item);
			if(data != null)
			{
				comp.InitValue(data);
			}
			return comp;
		}

        public static Vector3 WorldToUI(Camera camera, Vector3 pos)
        {
            // Looks up the object named "Canvas" on every call and uses its CanvasScaler's
            // reference resolution.
            CanvasScaler canvasScaler = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
            float w = canvasScaler.referenceResolution.x;
            float h = canvasScaler.referenceResolution.y;
            Vector3 viewportPos = camera.WorldToViewportPoint(pos);            

            // Shifts viewport coordinates from 0..1 to a centre origin. With a 1280x720 reference,
            // viewport (0.75, 0.5) maps to (320, 0).
            return new Vector3(viewportPos.x * w - w * 0.5f, 
                viewportPos.y * h - h * 0.5f, 0);
        }
    }
}
