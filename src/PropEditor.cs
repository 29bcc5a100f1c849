/*
 * Places a single prop of its configured type under itself once the gun comes within twice the
 * camera's vertical limit, comparing Y positions only.
 */
using UnityEngine;

public class PropEditor : MonoBehaviour
{
    public PropType type;

    public PropColumn column;

    bool isCreated = false;

    float targetDistance;

    void Start()
    {
        targetDistance = CameraManager.Instance.GetLimitY() * 2;
    }

    void Update()
    {
        if(!isCreated && PlayManager.Instance.GetGunController().mTransform != null)
        {
            //计算距离
            Vector3 targetPos = new Vector3(0, transform.position.y, 0);
            Vector3 gunPos = new Vector3(0, PlayManager.Instance.GetGunController().GetPosition().y, 0);
            float distance = Vector3.Distance(targetPos, gunPos);
            if(distance < targetDistance)
            {
                // Set before Create, so even when no prefab exists for the type the check is never
                // repeated.
                isCreated = true;
                Create();
            }
        }
    }

    void Create()
    {
        GameObject prefab = PropManager.Instance.GetProp(type);
        if (prefab != null)
        {
            GameObject cloned = Instantiate<GameObject>(prefab);
            //设置父类
            GameUtils.SetParent(cloned, transform);
        }
    }
}
