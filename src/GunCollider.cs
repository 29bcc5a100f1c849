/*
 * Forwards trigger contacts with objects on the Prop layer to PlayManager.GetProp. The LOSE_PROP
 * debug flag turns off this object's BoxCollider.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunCollider : MonoBehaviour
{

    void Awake()
    {
        if (gungame.GameDebug.Instance.LOSE_PROP)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(LayerID.Prop.ToString()))
        {
            PlayManager.Instance.GetProp(other.gameObject);
        }
    }
}
