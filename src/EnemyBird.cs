/*
 * Controls a bird obstacle that sits at a random x inside the screen and flees once the gun
 * touches it. Start wires the child EnemyCollider callback to OnCollision and turns the bird
 * toward the far side. OnCollision runs once, disables the collider, and tweens the bird off
 * screen before deactivating it.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyBird : MonoBehaviour
{

    EnemyCollider enemyCollider;

    Transform model;
    Transform root;

    bool isLeft;
    float limit;

    Tweener tweener;

    bool isFlee;

    private void Start()
    {
        enemyCollider = GetComponentInChildren<EnemyCollider>();
        enemyCollider.onCollisionEnter = OnCollision;

        model = gungame.UIUtils.getGameObject(this.gameObject, "Model").transform;
        root = gungame.UIUtils.getGameObject(this.gameObject, "Model/Root").transform;

        limit = CameraManager.Instance.GetLimitX();
        // x is drawn from one unit inside each screen edge, so with limit 3 it falls between -2
        // and 2.
        model.localPosition = new Vector3(Random.Range(-limit + 1f, limit - 1), model.localPosition.y, model.localPosition.z);
        isLeft = model.localPosition.x > 0;
        root.localRotation = Quaternion.AngleAxis(isLeft ? -90 : 90, Vector3.up);
    }

    void OnCollision()
    {
        if (!isFlee)
        {
            isFlee = true;

            MyGame.soundManager.playSound(gungame.SoundType.Bird);

            enemyCollider.GetComponent<CapsuleCollider>().enabled = false;
            tweener = model.DOLocalMoveX(isLeft ? -limit - 0.5f : limit + 0.5f, 3).SetLoops(1).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                if (!isFlee)
                {
                    model.localPosition = new Vector3(isLeft ? limit + 0.5f : -limit - 0.5f, model.localPosition.y, model.localPosition.z);
                    tweener = model.DOLocalMoveX(isLeft ? -limit - 0.5f : limit + 0.5f, 4).SetLoops(-1).SetEase(Ease.Linear);
                }
            });
            // A timeScale of 4 shortens the 3 second move to 0.75 seconds. The step callback then
            // kills the tween and hides the bird.
            tweener.timeScale = 4f;
            tweener.OnStepComplete(delegate ()
            {
                tweener.Kill();
                this.gameObject.SetActive(false);
            });

            Handheld.Vibrate();
        }
    }
}
