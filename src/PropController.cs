/*
 * One segment of the prop track: on creation it moves its prop group under a randomly chosen
 * column point, and once its end point drops below the camera's lower edge it fires its out
 * callback once and destroys itself.
 */
using UnityEngine;

public class PropController : MonoBehaviour
{

    Transform endPoint;

    PropGroup group;
    PropPoint[] points;


    System.Action onOut;

    void Awake()
    {
        endPoint = transform.Find("end");

        group = GetComponentInChildren<PropGroup>();
        points = GetComponentsInChildren<PropPoint>();
        RandomRow();
    }

    void Update()
    {
        if (endPoint.position.y < CameraManager.Instance.GetOutLineDown())
        {
            OnOut();
        }
    }

    void OnDestroy()
    {
        if (onOut != null)
        {
            onOut = null;
        }
    }

    /// <summary>
    /// 底端位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetEndPos()
    {
        return endPoint.position;
    }

    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
    }

    void RandomRow()
    {
        // The integer overload excludes the upper bound, so any of the points can be chosen.
        int column = Random.Range(0, points.Length);
        GameUtils.SetParent(group.gameObject, points[column].transform);
    }

    /// <summary>
    /// 超出屏幕大小事件
    /// </summary>
    /// <param name="callback"></param>
    public void SetOnOutEvent(System.Action callback)
    {
        onOut = callback;
    }

    void OnOut()
    {
        if (onOut != null)
        {
            onOut.Invoke();
            // Cleared after the call so the callback fires at most once even if another frame runs
            // before destruction.
            onOut = null;
        }
        Destroy(gameObject);
    }
}
