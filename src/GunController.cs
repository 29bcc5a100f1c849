/*
 * Turns taps into the gun's flight. Play copies force, stability, rotate speed and ammo from a gun
 * record and hands the rigidbody to physics. Each frame PlayManager calls UpdateState: on a tap
 * with ammo it sets velocity from the current tilt, spends a round and fires onShoot. It then
 * wraps x across the screen and ends the round once the gun drops below the camera. InitGun must
 * run before Play, Replay or End, since they use its rigidbody.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using gungame;


[System.Serializable]
public class MySensorData
{
	public float attitudeX;
	public float attitudeY;
	public float attitudeZ;
}


public class GunController : MonoBehaviour
{
	//发射的力度
	float FORCE;
	//稳定性
	float STABILITY;
	//枪管摇摆的速度
	float ROTATE_SPEED;
	//界面左右宽度的一半
	float limit;
	//界面左右宽度
	float width;
	//枪管与Y轴的夹角
	float angle;

	//竖直方向上的力
	Vector3 forceVertical;
	//水平方向上的力
	Vector3 forceHorizontal;

	[HideInInspector]
	public Rigidbody mRigidbody;
	[HideInInspector]
	public Transform mTransform;

	string shootSound;

	public static GunController Instance;
	void Awake ()
	{
		Instance = this;
	}

	int ammoCount;
	int AMMO_MAX;

	System.Action<int> onMinusAmmo;


	// Use this for initialization
	public void InitGun (Gun gun)
	{
		mRigidbody = gun.GetRigidbody ();
		mTransform = gun.transform;
	}

	void Start ()
	{
		limit = CameraManager.Instance.GetLimitX ();
		width = limit * 2;
	}

	public void Play (DBGun gun)
	{
		shootSound = gun.audioShoot;

		AMMO_MAX = gun.ammo;
		Reload ();

		FORCE = gun.force;
		STABILITY = gun.stability;
		ROTATE_SPEED = gun.rotateSpeed;

		mRigidbody.isKinematic = false;

		mTransform.localPosition = Vector3.zero;
		mTransform.localRotation = Quaternion.identity;

		// Under the GAME_NO_DROP debug flag gravity stays off, so the gun moves only by taps.
		if (!GameDebug.Instance.GAME_NO_DROP)
		{
			mRigidbody.useGravity = true;
		}
	}

	public void Replay (int score)
	{
		Reload ();

		// Replay restarts at the height of the previous best score, e.g. score 12 puts the gun at
		// y 12, and gives it the SpeedUp launch.
		mTransform.localPosition = Vector3.up * score;
		mTransform.localRotation = Quaternion.identity;
		mRigidbody.isKinematic = false;
		mRigidbody.useGravity = true;
		SpeedUp ();
	}

	public void End ()
	{
		mRigidbody.isKinematic = true;
		mRigidbody.useGravity = false;
	}

	// Update is called once per frame
	public void UpdateState ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			if (isAmmoEnough ())
			{
				Move ();
				MinusAmmo ();
				Shoot ();
			} else
			{
				CameraManager.Instance.particleNoBullet.Play ();
				MyGame.soundManager.playSound (SoundType.NoAmmo);
				Handheld.Vibrate ();
			}
		}
		UpdatePos ();
		CheckEnd ();
	}

	void CheckEnd ()
	{
		// Falling below the camera's lower outline ends the round. PlayManager.End clears isPlay,
		// so this method is not called again on later frames.
		if (mTransform.position.y < CameraManager.Instance.GetOutLineDown ())
		{
			PlayManager.Instance.End ();
			MyGame.uiManager.ShowPopup (UIConst.POPUP_FINISH, null);
		}

	}

	void Move ()
	{
		angle = mTransform.rotation.eulerAngles.z;
		UpdateAngle ();
		UpdateVelocity ();
	}

	void Shoot ()
	{
		MyGame.soundManager.playSound (shootSound);
		if (onShoot != null)
		{
			onShoot ();
		}
	}

	void UpdateAngle ()
	{
		if (GameDebug.Instance.GAME_NO_ROTATE) { ROTATE_SPEED = 0; }

		// Unity reports eulerAngles.z in the 0 to 360 range, so every tilt falls in one branch.
		// Below 180 the gun spins at +ROTATE_SPEED, and from 180 up at -ROTATE_SPEED.
		if (angle >= 0 && angle < 180)
		{
			mRigidbody.angularVelocity = new Vector3 (0, 0, ROTATE_SPEED);
		} else if (angle >= 180 && angle < 360)
		{
			mRigidbody.angularVelocity = new Vector3 (0, 0, -ROTATE_SPEED);
		}
	}

	void UpdateVelocity ()
	{
		// Between 90 and 270 degrees the gun is tilted past horizontal, and a tap pushes it down
		// at a fifth of FORCE. For example, FORCE 10 gives -2 there and +10 otherwise.
		if (angle >= 90 && angle < 270)
		{
			forceVertical = Vector3.up * -FORCE * 0.2f;
		} else
		{
			forceVertical = Vector3.up * FORCE;
		}
		forceHorizontal = new Vector3 (mTransform.up.x, 0, 0) * STABILITY;
		if (GameDebug.Instance.GAME_NO_ROTATE) { forceHorizontal = Vector3.zero; }

		// The velocity is replaced, not added to, so each tap discards the previous motion.
		mRigidbody.velocity = forceHorizontal + forceVertical;
	}

	void UpdatePos ()
	{
		// Wraps the gun to the opposite side. With limit 3 and width 6, x -3.2 becomes 2.8.
		if (mTransform.position.x < -limit) { mTransform.position += new Vector3 (width, 0, 0); }
		if (mTransform.position.x > limit) { mTransform.position -= new Vector3 (width, 0, 0); }
	}

	public float GetForce ()
	{
		return FORCE;
	}

	public void SpeedUp ()
	{
		mRigidbody.velocity = new Vector3 (0, FORCE * 1.25f, 0);
	}

	public Vector3 GetPosition ()
	{
		return mTransform.position;
	}

	public Quaternion GetRotation ()
	{
		return mTransform.rotation;
	}

	bool isAmmoEnough ()
	{
		if (GameDebug.Instance.MORE_BULLET) { return true; }
		return ammoCount > 0;
	}

	public bool isAmmoMoreThanHalf ()
	{
		// The count is compared with a float half, so with AMMO_MAX 5 the threshold is 2.5: 3
		// rounds count as more than half and 2 do not.
		return ammoCount >= AMMO_MAX * 0.5f;
	}

	public void Reload ()
	{
		ammoCount = AMMO_MAX;
		OnMinusAmmoChanged (ammoCount);
	}

	void MinusAmmo ()
	{
		ammoCount--;
		if (ammoCount < 0) { ammoCount = 0; }
		OnMinusAmmoChanged (ammoCount);
	}

	public int GetAmmoMax ()
	{
		return AMMO_MAX;
	}

	public void SetOnMinusAmmo (System.Action<int> callback)
	{
		onMinusAmmo = callback;
	}

	void OnMinusAmmoChanged (int count)
	{
		if (onMinusAmmo != null) { onMinusAmmo (count); }
	}

	System.Action onShoot;
	public void SetOnShootEvent (System.Action action)
	{
		onShoot = action;
	}

}
