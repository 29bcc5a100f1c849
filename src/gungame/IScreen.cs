/*
 * Abstract base for UI screens: subclasses supply setup, data binding, Show and Hide, and Remove
 * passes the screen to MyGame.uiManager.
 */
using gungame;
using UnityEngine;

namespace gungame
{
	public abstract class IScreen : MonoBehaviour {

		private GameObject root;
		public abstract void Init(GameObject item);
		
		public abstract void InitValue(object data);
		public abstract void Show();
		public abstract void Hide();

		public void SetRoot(GameObject c)
		{
			this.root = c;
		}
		
		public GameObject GetRoot()
		{
			return root;
		}
		public void Remove()
		{
			MyGame.uiManager.removeScreen(this);
		
		}
	}
}
