/*
 * One mail row. It shows the title, sender name and creation time, and activates only the status
 * icon whose index equals the mail's status.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_Mail_Item : MonoBehaviour
{
    public GameObject[] obj_mailIcon;
    public Text text_title;
    public Text text_name;
    public Text text_time;

    private DataMail data;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {

    }

    public void Init(DataMail _data)
    {
        data = _data;

        // With three icons and status 1, only icon 1 is shown; a status outside the array's range
        // hides them all.
        for (int i = 0; i < obj_mailIcon.Length; i++)
        {
            if (data.status == i)
            {
                obj_mailIcon[i].gameObject.SetActive(true);
            }
            else 
            {
                obj_mailIcon[i].gameObject.SetActive(false);
            }
        }
        text_title.text = data.title;
        text_name.text = data.sendNickname;
        text_time.text = data.createtime;
    }
}
