/*
 * Drives one gun model. Awake adds a GunCollider and parks the rigidbody as kinematic without
 * gravity until GunController.Play enables it. The other methods play shot, skin, face and candy
 * effects on this copy. PlayManager creates three copies, strips the rigidbody from the two shadow
 * copies, and positions those copies itself.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{

	public SkinnedMeshRenderer meshBody;
	public SkinnedMeshRenderer meshFace;

	public Transform particleParent;
	public ParticleSystem particleShoot;

	public ParticleSystem particleChange;
	public ParticleSystem particleCandy;

	Transform point;

	float limit;

	Rigidbody mRigidbody;
	public Rigidbody GetRigidbody ()
	{
		return mRigidbody;
	}

	public void RemoveRigidbody ()
	{
		Destroy (mRigidbody);
	}

	void Awake ()
	{
		gameObject.AddComponent<GunCollider> ();

		point = transform.Find ("Point");

		mRigidbody = GetComponent<Rigidbody> ();
		mRigidbody.isKinematic = true;
		mRigidbody.useGravity = false;
	}

	// Use this for initialization
	void Start ()
	{
		limit = CameraManager.Instance.GetLimitX ();
	}

	public void Shoot ()
	{
		// The shot effect spawns only while the Point child is inside the horizontal screen range.
		// The three copies are one screen width apart, so usually only the visible one shows it.
		if (point.transform.position.x > -limit) {
			if (point.position.x < limit) {
				GameObject obj = Instantiate (Resources.Load ("Effects/pi")) as GameObject;
				obj.transform.position = particleParent.position;
				obj.transform.rotation = particleParent.transform.rotation;
				Destroy (obj, 1f);

				if (particleShoot != null) {
					particleShoot.Play ();
				}
			}
		}
	}

	public void ChangeSkin (Texture body)
	{
		if (meshBody != null && body != null) {
			meshBody.material.SetTexture ("_Texture", body);
		}
	}

	public void ChangeFace (Texture face)
	{
		if (meshFace != null && face != null) {
			meshFace.material.mainTexture = face;
		}
		if (particleChange != null) {
			particleChange.Play ();
		}
	}

	public void ShowCandyParticle ()
	{
		if (particleCandy != null) {
			particleCandy.Play ();
		}
	}

	public void SetPosition (Vector3 pos)
	{
		transform.position = pos;
	}

	public void SetRotation (Quaternion rotation)
	{
		transform.rotation = rotation;
	}
}
