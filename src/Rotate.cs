using UnityEngine;

public class Rotate : MonoBehaviour
{
    private Transform trans;
    private Vector3 rotation;
    public float x = 90;
    public float y;
    public float z;
    // Use this for initialization
    public void Start()
    {
        trans = transform;
        // Speeds are read once here, so changing x, y or z after Start has no effect.
        rotation = new Vector3(x,y,z);
    }

    // Update is called once per frame
    public void Update()
    {
        if (!gungame.GameDebug.Instance.SHOW_NO_ROTATE)
        {
            // Degrees per second. Scaling by deltaTime keeps the spin independent of frame rate.
            trans.Rotate(rotation * Time.deltaTime);
        }
    }
}
