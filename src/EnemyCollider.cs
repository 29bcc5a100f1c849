using UnityEngine;

public class EnemyCollider : MonoBehaviour
{
    public System.Action onCollisionEnter;
    void OnCollisionEnter(Collision other)
    {
        // Reacts only to objects on the Gun layer.
        if (other.gameObject.layer == (int)LayerID.Gun)
        {
            if (onCollisionEnter != null) { onCollisionEnter(); }
        }
    }
}
