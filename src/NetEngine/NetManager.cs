/*
 * Posts byte payloads over HTTP from one persistent NetManager component and converts messages and
 * replies to and from UTF-8 text. The static constructor creates a GameObject that survives scene
 * loads and adds the component to it. Post runs Http.DoPost as a coroutine on that component.
 * GetNetGameMsg turns a message into JSON, prefixes Config.loginURL and posts it, while
 * GetDataFromNet decodes a reply.
 */
using UnityEngine;
using System.Text;

namespace NetEngine
{
    public class NetManager : MonoBehaviour
    {

        static private NetManager net;

        static NetManager()
        {
            // If we don't have an instance of the singleton yet, add it
            if (net == null)
            {
                GameObject go = new GameObject("NetManager");
                DontDestroyOnLoad(go);
                net = go.AddComponent<NetManager>();
            }
        }

        public void Awake()
        {
            // AddComponent in the static constructor runs Awake immediately, so net is that same
            // component; any NetManager that wakes later takes its place.
            net = this;
        }

        public static Net Post(string url, byte[] data)
        {
            Http http = new Http();
            net.StartCoroutine(http.DoPost(url, data));
            // Returned without waiting for the coroutine to finish, so the reply is read from this
            // object later.
            return http;
        }
    }

    public class NetworkFunc
    {
        private static bool isNetWorkError = false;

        public static bool IsNetWorkError
        {
            set
            {
                isNetWorkError = value;
            }
            get
            {
                return isNetWorkError;
            }
        }

        /// <summary>
        /// Decodes the reply body as UTF-8.
        /// </summary>
        public static string GetDataFromNet(Net net)
        {
            byte[] recvdata = net.data;
            // net.data must be non-null, since its Length is read here.
            string strr = Encoding.UTF8.GetString(recvdata, 0, recvdata.Length);
            if (Application.platform != RuntimePlatform.WP8Player)
                Debug.Log("NetworkFunc --- " + strr);
            return strr;
        }

        public static Net GetNetGameMsg(string _url, RequestGameMsg msg)
        {
            string strMsg = JsonParser.ToString(msg);
            Debug.Log("GetNetGameMsg url : " + Config.loginURL + _url + "\n" + strMsg);
            byte[] data = Encoding.UTF8.GetBytes(strMsg);
            return NetManager.Post(Config.loginURL + _url, data);
        }
    }
}
