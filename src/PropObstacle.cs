/*
 * Obstacle prop: after the base Prop handling it plays the obstacle UI effect.
 */
using UnityEngine;

public class PropObstacle : Prop
{
    public override void Got()
    {
        base.Got();

        UIEffectManager.Instance.PlayObstacle();
    }
}
