/*
 * Snaps this point to its column's X offset in Start, zeroing local Y and Z.
 */
using UnityEngine;

public class PropPoint : MonoBehaviour
{
    public PropColumn column;

    void Start()
    {
        Init();
    }

    void Init()
    {
        transform.localPosition = new Vector3(PropManager.Instance.GetColumnPos(column), 0, 0);
    }
}
