/*
 * Holds one callback and invokes it from OnShowParticle. A later SetOnShowParticleEvent replaces
 * the callback, and with none set nothing happens.
 */
using UnityEngine;

public class GunAnimation : MonoBehaviour
{
    System.Action onPlayParticle;

    public void SetOnShowParticleEvent(System.Action callback)
    {
        onPlayParticle = callback;
    }

    public void OnShowParticle()
    {
        if (onPlayParticle != null) { onPlayParticle(); }
    }
}
