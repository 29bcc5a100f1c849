/*
 * Test payment panel that sends the values typed into its input fields to a payment web service
 * and follows the order. Paying posts the form and opens the returned payment URL. It then polls
 * queryOrder every 3 seconds until a status of 0 arrives or HEARTMAX polls have passed, and at
 * that point sends closeOrder. A refund needs the trade number from a successful pay reply and
 * posts the fee recorded at pay time, then polls refundQuery in the same way. Every request goes
 * through SendPost, which calls back only when the request succeeds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_Pay : MonoBehaviour {
    /// <summary>
    /// Input fields, indexed by the int fields below.
    /// </summary>
    public UnityEngine.UI.InputField[] _input;

    /// <summary>
    /// Fixed slots in _input for each form field; uid is never assigned here, so it stays 0 and
    /// refers to the first slot.
    /// </summary>
    private int body = 1;
    private int channel = 2;
    private int totalFee = 3;
    private int deviceno = 4;
    private int device_info = 5;
    private int mch_app_name = 6;
    private int mch_app_id = 7;
    private int alipayAccount = 8;

    /// <summary>
    /// Base address; each request appends an action name such as pay, queryOrder, closeOrder,
    /// refundOrder or refundQuery.
    /// </summary>
    public string _ip = "http://203.0.113.10/payService/trade/";
    private int uid;
    private string out_trade_no;
    private string refund_trade_no;
    private string pay_fee;
    /// <summary>
    /// Set when a pay request is sent and cleared by the first reply, so OnGetPayInfoComplete acts
    /// on only one reply per request.
    /// </summary>
    private bool payRun;
    private int heartPayTimes;
    /// <summary>
    /// Largest number of status polls; with the 3 second wait, polling lasts about 30 seconds.
    /// </summary>
    private int HEARTMAX = 10;
    private bool heartPayRun;
    private WWWForm heartPayForm;

    private int heartRefundTimes;
    private bool heartRefundRun;
    private WWWForm heartRefundForm;

    public delegate void DelegateNetCallBack(string resp);

    void Start()
    {
    }

    // Update is called once per frame
    void  Update () {
		
	}

    public void InitData()
    {
        _input[uid].text = "efwaqoa";
        _input[body].text = "200钻石";
        _input[channel].text = "weixin";
        _input[totalFee].text = "1";
        _input[deviceno].text = "SDFSDFJIWLSLDKFKF";
        _input[device_info].text = "AND_SDK";
        _input[mch_app_name].text = "王者荣耀";

        _input[mch_app_id].text = "com.raldabex.net";
        _input[alipayAccount].text = "test.user@mail.example";
    }

    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }

    public void OnClick_Pay()
    {
        Debug.Log("OnClick_Pay");
        startGetPayInfo();
    }

    public void OnClick_Refund()
    {
        // out_trade_no is set only after a pay reply with status 0, so a refund requires a started
        // payment.
        if (out_trade_no != null)
        {
            StartGetRefundResult();
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "请先完成支付！");
        }
    }

    void startGetPayInfo()
    {
        payRun = true;
        WWWForm wForm = new WWWForm();
        wForm.AddField("uid", _input[uid].text);
        wForm.AddField("body", _input[body].text);
        wForm.AddField("channel", _input[channel].text);
        wForm.AddField("totalFee", _input[totalFee].text);
        wForm.AddField("deviceno", _input[deviceno].text);
        wForm.AddField("device_info", _input[device_info].text);
        wForm.AddField("mch_app_name", _input[mch_app_name].text);
        wForm.AddField("mch_app_id", _input[mch_app_id].text);
        wForm.AddField("alipayAccount", _input[alipayAccount].text);

        // Kept so that a later refund asks for the same amount that was paid.
        pay_fee = _input[totalFee].text;

       StartCoroutine(SendPost(_ip + "pay", wForm, OnGetPayInfoComplete));
      

    }

    void OnGetPayInfoComplete(string s)
    {
        if (payRun)
        {
            payRun = false;
            Debug.Log(s);
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, s);

            Resp_DataPayInfo info = JsonParser.ToObject<Resp_DataPayInfo>(s);
            Debug.Log(info.status);
            // Status 0 counts as success: the payment page is opened and polling for the result
            // begins.
            if (info.status == 0)
            {
                Debug.Log(info.status);
                Debug.Log(info.out_trade_no);
                Debug.Log(info.pay_info);
                Application.OpenURL(info.pay_info);
                out_trade_no = info.out_trade_no;
                StartGetPayResult();
            }
        }
    }

    void StartGetPayResult()
    {
        heartPayTimes = 0;
        heartPayRun = true;
        heartPayForm = new WWWForm();
        heartPayForm.AddField("out_trade_no", out_trade_no);
        // heartPayTimes and heartPayRun are reset before the loop starts, so each new order gets
        // the full number of polls.
        StartCoroutine(PayHeartbeat());
    }

    private IEnumerator PayHeartbeat()
    {
        // The loop ends when OnPayComplete clears heartPayRun or after HEARTMAX polls; a cleared
        // flag is seen only once the current 3 second wait ends.
        while (heartPayTimes < HEARTMAX && heartPayRun)
        {
            // Runs as a separate coroutine, so the loop counts the poll without waiting for the
            // reply.
            StartCoroutine(SendPost(_ip + "queryOrder", heartPayForm, OnPayComplete));
            yield return new WaitForSeconds(3f);

            heartPayTimes++;
            // After the last poll the order is closed through closeOrder, using the same trade
            // number.
            if (heartPayTimes == HEARTMAX)
            {
                heartPayRun = false;
                StartCoroutine(SendPost(_ip + "closeOrder", heartPayForm, OnGetPayInfoComplete));
                StopCoroutine(PayHeartbeat());
            }
        }
    }

    void OnPayComplete(string s)
    {
        Debug.Log(s);
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, s);
        Resp_DataQueryOrder info = JsonParser.ToObject<Resp_DataQueryOrder>(s);
        if (info.status == 0)
        {
            // Clearing the flag ends the polling loop at its next check.
            heartPayRun = false;
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "支付成功！");
        }
    }


    void OnRequestFail(string s)
    {
        Debug.Log(s);
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, s);
    }

    void StartGetRefundResult()
    {
        heartRefundTimes = 0;
        heartRefundRun = true;
        WWWForm wForm = new WWWForm();
        wForm.AddField("out_trade_no", out_trade_no);
        // The refund amount is the totalFee text captured at pay time, not the field's current
        // value.
        wForm.AddField("refund_fee", pay_fee);
        StartCoroutine(SendPost(_ip + "refundOrder", wForm, OnRefundComplete));
    }

    void OnRefundComplete(string s)
    {
        Debug.Log(s);
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, s);
        Resp_DataRefundOrder info = JsonParser.ToObject<Resp_DataRefundOrder>(s);
        if (info.status == 0)
        {
            heartRefundRun = false;
            refund_trade_no = info.out_trade_no;
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "退款成功！退款单号：" + refund_trade_no);

            // Refund polling starts only after the refund request itself reports status 0.
            StartCoroutine(RefundHeartbeat());
        }
    }

    private IEnumerator RefundHeartbeat()
    {
        while (heartRefundTimes < HEARTMAX && heartRefundRun)
        {
            StartCoroutine(SendPost(_ip + "refundQuery", heartRefundForm, OnRefundQueryComplete));
            yield return new WaitForSeconds(3f);

            heartRefundTimes++;
            if (heartRefundTimes == HEARTMAX)
            {
                heartRefundRun = false;
                StartCoroutine(SendPost(_ip + "closeOrder", heartRefundForm, OnGetPayInfoComplete));
                StopCoroutine(RefundHeartbeat());
            }
        }
    }

    void OnRefundQueryComplete(string s)
    {
        Debug.Log(s);
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, s);
        Resp_DataRefundQuery info = JsonParser.ToObject<Resp_DataRefundQuery>(s);
        // Polling stops only when the response status is 0 and refund_status_0 reads SUCCESS.
        if (info.status == 0 && info.refund_status_0.Equals("SUCCESS"))
        {
            heartRefundRun = false;
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "退款成功！");
        }
    }

    /// <summary>
    /// 发送网络请求
    /// </summary>
    /// <param name="_url"></param>
    /// <param name="_wForm"></param>
    /// <param name="onComplete"></param>
    /// <returns></returns>
    private IEnumerator SendPost(string _url, WWWForm _wForm, DelegateNetCallBack onComplete)
    {
        WWW postData = new WWW(_url, _wForm);
        yield return postData;

        // On a transport error only the message is logged and onComplete is not called, so the
        // caller's flags and counters keep their values.
        if (postData.error != null)
        {
            Debug.Log(postData.error);
        }
        else
        {
            if (onComplete != null)
            {
                // onComplete receives the raw response text; each callback parses it into its own
                // response type.
                onComplete(postData.text);
            }
        }
    }

}
