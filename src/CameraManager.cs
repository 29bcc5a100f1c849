/*
 * Moves the camera rig upward after a target and never down. Awake takes the world point of the
 * screen's top-right corner as the half-extents. UpdateState eases Root toward the target plus an
 * offset, and the outline getters give the vertical edges with one unit of margin.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{

	public ParticleSystem particleNoBullet;
	public ParticleSystem particleSpeedUp;

	GameObject root;

	float markPosY;

	Vector3 limit;
	float offY;

	// Use this for initialization
	public static CameraManager Instance;
	void Awake ()
	{
		Instance = this;

		root = transform.Find ("Root").gameObject;

		limit = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		offY = limit.y * 0.56f;

	}

	public void Reset ()
	{
		markPosY = 0;
		root.transform.localPosition = Vector3.zero;
	}

	// Update is called once per frame
	public void UpdateState (Transform target)
	{
		float lerp = Mathf.Lerp (root.transform.position.y, target.position.y + offY, Time.deltaTime * GunController.Instance.GetForce () * 0.2f);
		// Only upward moves are kept. markPosY holds the highest Root y so far, and Reset sets it
		// back to 0.
		if (lerp > markPosY) {
			root.transform.position = new Vector3 (0, lerp, 0);
			markPosY = root.transform.position.y;
		}
	}

	public float GetLimitX ()
	{
		return limit.x;
	}

	public float GetLimitY ()
	{
		return limit.y;
	}

	public float GetOutLineUp ()
	{
		return root.transform.position.y + limit.y + 1;
	}

	public float GetOutLineDown ()
	{
		return root.transform.position.y - limit.y - 1;
	}
}
