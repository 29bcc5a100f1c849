/*
 * Recycles four stacked background tiles as the camera climbs. Start collects the children Root/0
 * to Root/3 and Reset stacks them, and after Play, Update moves each tile that falls far below the
 * camera to the top of the stack.
 */
using UnityEngine;

public class BGManager : MonoBehaviour
{

    const int BG_MAX = 4;
    const int BG_HEIGHT = 10;

    int index;
    GameObject[] bgs;

    bool isPlay;

    // Use this for initialization
    public static BGManager Instance;
    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        bgs = new GameObject[BG_MAX];
        for (int i = 0; i < bgs.Length; i++)
        {
            bgs[i] = transform.Find("Root/" + i).gameObject;
        }
        Reset();
    }

    public void Play()
    {
        isPlay = true;
    }

    public void End()
    {
        isPlay = false;
    }


    public void Reset()
    {
        isPlay = false;
        for (int i = 0; i < bgs.Length; i++)
        {
            bgs[i].transform.localPosition = new Vector3(0, BG_HEIGHT * i, 0);
        }
        // index is the slot of the highest tile. After Reset the tiles sit at 0, 10, 20 and 30, so
        // it starts at 3.
        index = BG_MAX - 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlay)
        {
            foreach (GameObject bg in bgs)
            {
                // The threshold lies four screen half-heights below the camera's lower outline. A
                // tile past it goes to slot index+1, e.g. y 40 on the first recycle.
                if (bg.transform.position.y < CameraManager.Instance.GetOutLineDown() - CameraManager.Instance.GetLimitY() * BG_MAX)
                {
                    index++;
                    bg.transform.localPosition = new Vector3(0, BG_HEIGHT * index);
                }
            }
        }
    }
}
