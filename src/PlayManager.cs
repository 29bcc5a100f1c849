/*
 * Runs a round of play. SetData picks the gun record, and Play builds a physics-driven main gun
 * under GunController plus two shadow copies, then starts the controller, props and background.
 * While isPlay is set, Update advances the controller, the score, the shadow copies and the
 * camera. End stops the gun and shows the end model, and Replay resumes from the best height.
 * Reset waits for the analytics update before tearing everything down and returning to the main
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayManager : MonoBehaviour
{

    //上一次游戏获得的分数
    int markScore, currentScore;
    int lastScore;

    //界面左右宽度的一半
    float limit;
    //界面左右宽度
    float width;

    bool isPlay;

    GunController gunController;

    Gun gunMain;
    Gun gunLeft, gunRight;

    public static PlayManager Instance;

    void Awake()
    {
        Instance = this;

        InitGunController();

    }

    // Use this for initialization
    void Start()
    {

        width = CameraManager.Instance.GetLimitX() * 2;
    }

    void InitGunController()
    {
        gunController = transform.Find("GunController").GetComponent<GunController>();
        // Every tap that spends ammo fires ShootShadowGun, so all three copies try to play the
        // shot effect.
        gunController.SetOnShootEvent(ShootShadowGun);
    }

    void CreateGuns(string name)
    {
        gunMain = CreateGun(name, gunController.transform);
        gunLeft = CreateGun(name, this.transform);
        gunRight = CreateGun(name, this.transform);
    }

    Gun CreateGun(string name, Transform parent)
    {
        GameObject obj = Instantiate(Resources.Load("Models/" + name)) as GameObject;
        GameUtils.SetParent(obj, parent);
        Gun gun = obj.GetComponent<Gun>();
        // Reads currentGun, so SetData must run before Play.
        gun.ChangeSkin(ModelManager.Instance.GetDefaultBodyTexture(currentGun.id));
        return gun;
    }

    void DestroyGuns()
    {
        Destroy(gunMain.gameObject);
        Destroy(gunLeft.gameObject);
        Destroy(gunRight.gameObject);
    }

    void ResetGuns()
    {
    }

    DBGun currentGun;
    public void SetData(DBGun gun)
    {
        currentGun = gun;
    }


    public void Play()
    {
        markScore = 0;
        // markScore is cleared here, while lastScore keeps the previous round's value until Reset.
        CreateGuns(currentGun.prefab);
        // Only the main gun keeps its rigidbody. The shadow copies are placed by UpdateShadowGun
        // each frame.
        gunLeft.RemoveRigidbody();
        gunRight.RemoveRigidbody();
        // InitGun must come first because Play uses the rigidbody it sets. SpeedUp then gives the
        // opening upward launch.
        gunController.InitGun(gunMain);
        gunController.Play(currentGun);
        gunController.SpeedUp();
        PropManager.Instance.Play();
        isPlay = true;

        ModelManager.Instance.Disable();
        ModelManager.Instance.ResetTextures();

        BGManager.Instance.Play();
    }

    public void Replay()
    {
        // The gun restarts at a y equal to markScore, the best height reached this round.
        gunController.Replay(markScore);
        isPlay = true;

        EndModelManager.Instance.Remove();
    }

    public void End()
    {
        isPlay = false;
        gunController.End();

        EndModelManager.Instance.Show(currentGun);
    }

    System.Action onResetCallback;
    public void Reset(System.Action callback)
    {
        onResetCallback = callback;

        lastScore = markScore;

        BGManager.Instance.End();

        // Teardown waits for the analytics update to call OnReset, so nothing is destroyed until
        // then.
        MyGame.analytics.UpdateData(OnReset);
    }

    void OnReset()
    {
        DestroyGuns();
        PropManager.Instance.Reset();
        CameraManager.Instance.Reset();

        ModelManager.Instance.Enable();

        BGManager.Instance.Reset();

        EndModelManager.Instance.Remove();

        MyGame.uiManager.ShowPanel(UIConst.PANEL_MAIN);

        if (onResetCallback != null)
        {
            onResetCallback();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlay)
        {
            // The controller moves first, so the score, shadow copies and camera all read this
            // frame's gun position.
            gunController.UpdateState();
            UpdateState();
            CameraManager.Instance.UpdateState(gunController.mTransform);
        }
    }

    void UpdateState()
    {
        // The cast truncates toward zero, e.g. y 12.7 gives 12, and markScore only ever grows.
        currentScore = (int)gunController.mTransform.position.y;
        if (currentScore > markScore)
        {
            markScore = currentScore;
            OnUpdateScore(markScore);
        }
        UpdateShadowGun();
    }

    void UpdateShadowGun()
    {
        // The copies sit one screen width to each side. For example, width 6 with the gun at x 1
        // puts them at -5 and 7, so a gun wrapping across the edge stays visible.
        gunLeft.SetPosition(gunController.GetPosition() + Vector3.left * width);
        gunLeft.SetRotation(gunController.GetRotation());

        gunRight.SetPosition(gunController.GetPosition() + Vector3.right * width);
        gunRight.SetRotation(gunController.GetRotation());
    }

    void ShootShadowGun()
    {
        gunMain.Shoot();
        gunLeft.Shoot();
        gunRight.Shoot();
    }

    public int GetScore()
    {
        return markScore;
    }

    public int GetLastScore()
    {
        return lastScore;
    }

    public GunController GetGunController()
    {
        return gunController;
    }

    System.Action<int> onUpdateScore;
    public void SetUpdateScoreEvent(System.Action<int> callback)
    {
        onUpdateScore = callback;
    }

    void OnUpdateScore(int score)
    {
        if (onUpdateScore != null) { onUpdateScore(markScore); }
    }

    public void GetProp(GameObject obj)
    {
        string tag = obj.tag;
        // Tags are compared by enum name. An unmatched tag triggers no effect but still reaches
        // Prop.Got below.
        if (tag == TagID.Coin.ToString())
        {
            PropManager.Instance.AddCount(PropType.Coin, 1);
            MyGame.soundManager.playSound(gungame.SoundType.Gold);
        } else if (tag == TagID.SpeedUp.ToString())
        {
            // SpeedUp replaces the velocity with an upward speed of 1.25 times FORCE.
            GetGunController().SpeedUp();
            MyGame.soundManager.playSound(gungame.SoundType.SpeedUp);
            CameraManager.Instance.particleSpeedUp.Play();
            IOSToolManager.TapticDouble();
        } else if (tag == TagID.Ammo.ToString())
        {
            PropManager.Instance.AddCount(PropType.Ammo, 1);
            GetGunController().Reload();
            ShowCandyParticle();
            MyGame.soundManager.playSound(gungame.SoundType.Candy);
            IOSToolManager.TapticSingle();
        } else if (tag == TagID.Star.ToString())
        {
            PropManager.Instance.AddCount(PropType.Star, 1);
            // Ammo and Star pickups both refill the magazine. Star also swaps in one random face
            // shared by all three copies.
            GetGunController().Reload();
            ChangeSkin();
            MyGame.soundManager.playSound(gungame.SoundType.Star);
            IOSToolManager.TapticSingle();
        } else if (tag == TagID.Obstacle.ToString())
        {
            Handheld.Vibrate();
        }

        // The Prop is searched from the hit object upward, so a collider on a child of the prop
        // still works.
        Prop prop = obj.GetComponentInParent<Prop>();
        if (prop != null)
        {
            prop.Got();
        }
    }

    void ChangeSkin()
    {
        Texture faceTexture = ModelManager.Instance.GetRandomFaceTexture();
        gunMain.ChangeFace(faceTexture);
        gunLeft.ChangeFace(faceTexture);
        gunRight.ChangeFace(faceTexture);
    }

    void ShowCandyParticle()
    {
        gunMain.ShowCandyParticle();
        gunLeft.ShowCandyParticle();
        gunRight.ShowCandyParticle();
    }
}
