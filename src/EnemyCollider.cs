using UnityEngine;

public class EnemyCollider : MonoBehaviour
{
    public System.Action onCollisionEnter;
    void OnCollisionEnter(Collision other)
    {
        // Reacts only to objects on layer 8.
        if (other.gameObject.layer == 8)
        {
            if (onCollisionEnter != null) { onCollisionEnter(); }
        }
    }
}
