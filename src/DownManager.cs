/*
 * Downloads one file over HTTP into the app's persistent data folder and reports progress through
 * delegates, resuming from a partial ".tmp" file. InitDown stops any running download. It then
 * calls onDownComplete at once if the target file exists, or otherwise starts the FPointDown
 * coroutine. The coroutine gets the size from a HEAD request and appends to the .tmp file from
 * where it ended, using a Range header. It reads 8192-byte chunks while yielding frames, then
 * renames .tmp to the final name. onDownComplete fires on success and on failure alike, and the
 * coroutine and StopAll share the streams fs and ns.
 */
using System.Net;
using UnityEngine;
using System.Collections;
using System.IO;
using System.Threading.Tasks;

/// <summary>
/// 全局下载管理器
/// </summary>
public class DownManager : MonoBehaviour {
    /// <summary>
    /// 下载进度
    /// </summary>
    /// <param name="_s">msg</param>
    /// <param name="_f">进度</param>
    public delegate void OnDown(string _s,float _f);

    /// <summary>
    /// Takes no arguments. It is called when the file already exists, when a download finishes, and
    /// when one fails.
    /// </summary>
    public delegate void OnDownComplete();

    public static DownManager instance;

    /// <summary>
    /// Last progress text, for example "正在下载:500kb/1000kb 50%".
    /// </summary>
    public string downInfo;
    /// <summary>
    /// Fraction done, from 0 to 1. It is static, so it is shared by all instances.
    /// </summary>
    public static float f_down;

    public OnDown onDown;
    public OnDownComplete onDownComplete;
    /// <summary>
    /// These are fields rather than locals so that StopAll can close them from outside the
    /// coroutine.
    /// </summary>
    FileStream fs;
    Stream ns;
    void Awake() {
        instance = this;
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 初始化下载设定
    /// </summary>
    /// <param name="_url"></param>
    /// <param name="_folder"></param>
    /// <param name="_fileName"></param>
    /// <param name="_onDown">下载进度</param>
    /// <param name="_onDownComplete">下载完成</param>
    public void InitDown(string _url,string _folder,string _fileName, OnDown _onDown = null, OnDownComplete _onDownComplete = null) {

        // The new callbacks are stored before StopAll, which closes the old streams and coroutine
        // without calling any callback.
        onDown = _onDown;
        onDownComplete = _onDownComplete;
        // Stopping first means each manager runs at most one download at a time.
        StopAll();

        //创建下载路径对象
        string folderPath = Application.persistentDataPath + _folder;
        // _folder is appended to persistentDataPath with no separator, so it needs a leading "/".
        // For example, "/res" with "a.zip" gives ".../res/a.zip".
        string filePath = folderPath + "/" + _fileName;

        // Only the final name counts as done. A leftover .tmp file leads to a resumed download,
        // not to completion.
        if (!File.Exists(filePath))
        {
            StartCoroutine(FPointDown(_url, folderPath, filePath));
        }
        else {
            if (onDownComplete != null)
            {
                onDownComplete();
            }
        }
    }
    /// <summary>
    /// 获取url长度---网络流长度 byte
    /// </summary>
    /// <param name="_fileUrl"></param>
    /// <returns></returns>
    long GetLength(string _fileUrl) {
        // This blocking call runs on a worker thread through Task.Run. ContentLength is -1 when
        // the server sends no length.
        HttpWebRequest requestLength = (HttpWebRequest)HttpWebRequest.Create(_fileUrl);
        requestLength.Method = "HEAD";
        Debug.Log(" " + requestLength.Method);
        using (HttpWebResponse res = (HttpWebResponse)requestLength.GetResponse())
        {
            Debug.Log(" " + res.ContentLength);

            return res.ContentLength;
        }
    }

    public void StopAll() {
        if (fs != null)
        {
            fs.Close();
        }
        if (ns != null)
        {
            ns.Close();
        }
        // This also stops FPointDown, so a cancelled download never reaches DownComplete.
        StopAllCoroutines();
    }

    /// <summary>
    /// 支持断点httpS(http可以替换掉)下载，带进度
    /// </summary>
    /// <param name="uri">url资源路径</param>
    /// <param name="_folder">保存资源路径</param>
    /// <param name="saveFile">保存名称</param>
    /// <returns></returns>
    IEnumerator FPointDown(string uri, string _folder, string saveFile)
    {
        HttpWebRequest request;
        try
        {
            request = (HttpWebRequest)WebRequest.Create(uri);
            
        }
        catch (WebException ex)
        {
            Debug.Log("FPointDown WebException " + ex.ToString());
            if (onDownComplete != null)
            {
                onDownComplete();
            }
            yield break;
        }
        //读取本地或者网络文件流长度
        // Each network call runs as a task that the coroutine waits for, so frames go on meanwhile.
        Task<long> length = Task.Run(() => GetLength(uri));
        // Yielding while the task runs keeps frames going instead of blocking the main thread.
        while (!length.IsCompleted)
            yield return false;
        if (DownFail(length))
            yield break;
        long countLength = length.Result;
        Debug.Log("需要下载文件大小:" + countLength/1024 + "kb");
        long lStartPos = 0;

        if ( File.Exists(saveFile + ".tmp") )
        {
            // OpenWrite starts at position 0. The seek below moves from there to the current
            // length, so new bytes are appended. For example, with 300000 bytes already on disk,
            // the Range request and the writes both start at byte 300000.
            fs = File.OpenWrite(saveFile + ".tmp");
            lStartPos = fs.Length;
            // A .tmp file at least as long as the remote size is taken as finished and renamed
            // right away.
            if (countLength - lStartPos <= 0)
            {
                fs.Close();
                downInfo = "已下载";
                f_down = 1;
                DownComplete(saveFile);
                yield break;
            }
            fs.Seek(lStartPos, SeekOrigin.Current);
        }
        else
        {
            Debug.Log("_folder " + _folder);
            if (!Directory.Exists(_folder))
            {
                Directory.CreateDirectory(_folder);
            }
            fs = new FileStream(saveFile + ".tmp", FileMode.Create);
            
        }

        if (lStartPos > 0)
            request.AddRange((int)lStartPos);
        Task<WebResponse> response = request.GetResponseAsync();
        while (!response.IsCompleted)
            yield return false;
        if (DownFail(response))
            yield break;
        WebResponse hwr = response.Result;
        ns = hwr.GetResponseStream();

        int len = 8192;
        byte[] nbytes = new byte[len];
        int nReadSize = 0;
        Task<int> read = ns.ReadAsync(nbytes, 0, len);
        while (!read.IsCompleted)
            yield return false;
        if (DownFail(read))
            yield break;
        nReadSize = read.Result;
        // Each pass writes the chunk already read, then reads the next one. A read of 0 bytes ends
        // the stream.
        while (nReadSize > 0)
        {
            fs.Write(nbytes, 0, nReadSize);
            read = ns.ReadAsync(nbytes, 0, len);
            while (!read.IsCompleted)
                yield return false;
            if (DownFail(read))
                yield break;
            nReadSize = read.Result;
            // Progress counts what has been written so far. For example, 512000 of 1024000 bytes
            // gives "500kb/1000kb 50%" and f_down 0.5.
            downInfo = "正在下载:" + (fs.Length / 1024) + "kb/" + (countLength / 1024) + "kb " + (int)((double)fs.Length/countLength * 100) + "%";
            f_down = (float)fs.Length / countLength;

            if (onDown != null)
            {
                onDown(downInfo, f_down);
            }

            // Yielding once per chunk limits writing to at most one chunk per frame.
            yield return false;
        }
        ns.Close();
        fs.Close();

        DownComplete(saveFile);
    }

    /// <summary>
    /// A failed network call closes the streams (what was written stays in the .tmp file for the
    /// next try) and ends the download as the creation error does, with onDownComplete.
    /// </summary>
    bool DownFail(Task _task) {
        if (!_task.IsFaulted)
        {
            return false;
        }
        // A faulted Task wraps the error in an AggregateException, so the inner exception is
        // logged.
        Debug.Log("FPointDown " + _task.Exception.InnerException);
        StopAll();
        if (onDownComplete != null)
        {
            onDownComplete();
        }
        return true;
    }

    /// <summary>
    /// Called from two places: at the end of the stream, and when an existing .tmp file already
    /// covers the whole size.
    /// </summary>
    public void DownComplete(string saveFile) {
        File.Move(saveFile + ".tmp", saveFile);

        if (onDownComplete != null)
        {
            onDownComplete();
        }

    }

}

/// <summary>
/// 下载东西
/// </summary>
public class DownFile {
    //优先级
    public int downIndex;
    public string downUrl;
    public string downFolder;
    public string downFileName;
    public bool isDown = false;
}
