/*
 * Plays a short pop-up effect on the Obstacle child, which Start finds and hides, so PlayObstacle
 * works only after Start has run.
 */
using gungame;
using UnityEngine;
using DG.Tweening;

public class UIEffectManager : MonoBehaviour
{
    public static UIEffectManager Instance;

    private GameObject obstacle;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        obstacle = UIUtils.getGameObject(gameObject, "Obstacle");
        obstacle.gameObject.SetActive(false);
    }

    private static TweenCallback ad;

    public void PlayObstacle()
    {
        obstacle.gameObject.SetActive(true);
        Transform tsfm = obstacle.transform;
        tsfm.localScale = Vector3.zero;
        tsfm.DOScale(1, 0.25f).OnComplete(delegate () {
            MyGame.soundManager.playSound(SoundType.ShitLaugh);
        });
        // The shake starts as the scale-in ends at 0.25 s and runs twice for 0.3 s each, so the
        // object hides after about 0.85 s.
        tsfm.DOShakePosition(0.3f, 100, 10, 90, false).SetDelay(0.25f).SetLoops(2).OnComplete(delegate () {
            tsfm.localScale = Vector3.zero;
            obstacle.gameObject.SetActive(false);
        });
        
    }

}
