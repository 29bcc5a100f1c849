/*
 * Scrolls queued text messages across a banner one at a time and polls the server with a heartbeat
 * every HEART_TIME seconds. Each heartbeat reply shows its first instant message as a warning and
 * appends its world messages to the queue. Update moves the visible message left each frame; once
 * it has fully passed, Update removes it and either starts the next or stops. Start creates the
 * queue, reads the sizes and starts the heartbeat, so addMsg relies on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using NetEngine;
using System.Threading;

public class Panel_Message : MonoBehaviour
{
    public Text text_message;

    List<string> s_msg;
    RectTransform rt_pos;
    bool isShowMsg;
    /// <summary>
    /// Distance moved left per frame in UI units, so the scroll speed follows the frame rate.
    /// </summary>
    const float SPEED_MSG = 1f;

    float bgW;
    float msgW;

    const float HEART_TIME = 3f;//心跳协议 频率  单位为秒（s）

    // Use this for initialization
    void Start()
    {
        s_msg = new List<string>();
        isShowMsg = false;
        // Banner width, read once; each message starts just past this edge.
        bgW = gameObject.transform.GetComponent<RectTransform>().sizeDelta.x;
        
        rt_pos = text_message.transform.GetComponent<RectTransform>();
        text_message.text = string.Empty;

        // Fires the first heartbeat at once, then repeats every HEART_TIME seconds.
        InvokeRepeating("Th_Heart",0,HEART_TIME);
    }

    // Update is called once per frame
    void Update()
    {
        if (isShowMsg)
        {
            float posX = rt_pos.anchoredPosition.x;
            float posY = rt_pos.anchoredPosition.y;
            posX -= SPEED_MSG;
            rt_pos.anchoredPosition = new Vector2(posX, posY);
            // The text is centred on its anchored position, so at -msgW/2 its right edge has
            // reached the banner's left side.
            if (rt_pos.anchoredPosition.x <= -msgW/2)      //消息播放结束
            {
                // Index 0 is the message on screen; the queue keeps it until it has scrolled out.
                s_msg.RemoveAt(0);
                if (s_msg.Count > 0)
                {
                    setShowMsg(s_msg[0]);
                }
                else
                {
                    isShowMsg = false;
                }
                
            }
        }
    }

    public void addMsg(string[] _msg)
    {
        if (_msg != null)
        {
            for (int i = 0; i < _msg.Length; i++)
            {
                s_msg.Add(_msg[i]);
            }
        }
       
        // Playback starts only when the banner is idle; a message already scrolling keeps going
        // and new ones wait in the queue.
        if (s_msg.Count > 0 && !isShowMsg)
        {
            isShowMsg = true;
            setShowMsg(s_msg[0]);
        }
    }

    void setShowMsg(string _s)
    {
        text_message.text = _s;
        // The width is estimated as characters times font size: 10 characters at size 20 give 200,
        // so on an 800-wide banner the text starts at 900 and ends at -100, 1000 frames later.
        msgW = _s.Length * text_message.fontSize;
        float posY = rt_pos.anchoredPosition.y;
        rt_pos.anchoredPosition = new Vector2(bgW + msgW / 2, posY);
    }

    public void OnClick_ShowMsg()
    {
        Messager.Instance.AddMarqueeMessage("跑马灯" + iTestMsg, OnAddMarqueeMessageSuccess);
        // The counter is appended to the test text so each upload differs.
        iTestMsg++;
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_1, "即时消息测试！！！");
    }


    void OnAddMarqueeMessageSuccess(string s)
    {
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "上传跑马灯成功！");

    }

    /// <summary>
    /// 心跳协议
    /// </summary>
    public void Th_Heart()
    {
        Debug.Log("心跳！！！");
        Messager.Instance.Heart(OnHeartSuccess);
    }

    /// <summary>
    /// 心跳协议
    /// </summary>
    /// <returns></returns>
    public IEnumerator HeartNet()
    {
        yield return new WaitForSeconds(HEART_TIME);
        
            Thread tHeart = new Thread(new ThreadStart(Th_Heart));
            tHeart.Start();
    }

    /// <summary>
    /// 心跳成功
    /// </summary>
    /// <param name="s"></param>
    void OnHeartSuccess(string s)
    {
        DataHeart info = JsonParser.ToObject<DataHeart>(s);
        if (info.inTime.Length > 0)
        {
            // Only the first instant message is shown; any others in inTime are not displayed.
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_1, info.inTime[0]);
        }

        if(info.world.Length>0)
        {
            addMsg(info.world);
        }
        

    }

    public int iTestMsg=0;
}
