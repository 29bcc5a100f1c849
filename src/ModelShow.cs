/*
 * Wraps a display model. Init stores its gun id, Play fires the Animator trigger named after an
 * AnimationType value, and ChangeSkin and ChangeFace swap textures with optional feedback.
 */
using UnityEngine;

public class ModelShow : MonoBehaviour
{

    public SkinnedMeshRenderer meshBody;
    public SkinnedMeshRenderer meshFace;

    public ParticleSystem particleChange;

    Animator animator;

    GunID id;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    public void Init(GunID id)
    {
        this.id = id;
    }

    public GunID GetID()
    {
        return id;
    }

    public enum AnimationType
    {
        Idle,
        Cry,
    }

    public void Play(AnimationType type)
    {
        // The trigger name is the enum name, so the Animator needs triggers called Idle and Cry.
        animator.SetTrigger(type.ToString());
    }

    public void ChangeSkin(Texture body, bool playParticle = true)
    {
        if (meshBody != null && body != null)
        {
            meshBody.material.SetTexture("_Texture", body);
        }
        // The particle, Star sound and single haptic play whenever playParticle is set, even if no
        // texture was applied.
        if (playParticle)
        {
            if (particleChange != null)
            {
                particleChange.Play();
            }
            MyGame.soundManager.playSound(gungame.SoundType.Star);
            IOSToolManager.TapticSingle();
        }
    }

    public void ChangeFace(Texture face, bool playParticle = true)
    {
        if (meshFace != null && face != null)
        {
            meshFace.material.mainTexture = face;
        }
        if (playParticle)
        {
            if (particleChange != null)
            {
                particleChange.Play();
            }
            MyGame.soundManager.playSound(gungame.SoundType.Star);
            IOSToolManager.TapticSingle();
        }
    }
}
