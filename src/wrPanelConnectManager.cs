/*
 * Fetches world-ranking data and shows either the ranking panel or a status message. StartConnect
 * resets the panels and calls Begin, which checks reachability, builds a request from the NewEvent
 * singleton's URL and uid, and hands it to the connectTest coroutine. The coroutine polls the
 * request and reports a timeout or an error. Otherwise it appends the reply to rankcache.txt,
 * parses it as JSON and passes the whole text to wrPnl when "result" is "1".
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using LitJson;

public class wrPanelConnectManager : MonoBehaviour {
    /// <summary>
    /// 没有网络时
    /// </summary>
    private const string NET_STATUS_NONE = "请连接网络，参与全球排名！";

    /// <summary>
    /// 加载时的文字
    /// </summary>
    private const string NET_STATUS_LOADING = "正在加载中！";

    /// <summary>
    /// 服务器繁忙
    /// </summary>
    private const string NET_STATUS_BUSY = "服务器繁忙";

    /// <summary>
    /// 数据错误
    /// </summary>
    private const string NET_STATUS_ERROR = "服务器数据错误";

    public GameObject connectErr, wrPanel;
    public WorldRankingPanel wrPnl;
    public GameObject netLoadingPanel;
    public UILabel errText;

    /// <summary>
    /// Uses the error object, with blank text, as the status area and hides the ranking panel
    /// before Begin fills in the status.
    /// </summary>
    public void StartConnect() {
        connectErr.SetActive(true);
        wrPanel.SetActive(false);
        errText.text = string.Empty;
        Begin();
    }

    public void Begin() {
        // With no network no request is made, and the message stays until Begin runs again.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            errText.text = NET_STATUS_NONE;
            netLoadingPanel.SetActive(false);
        }
        else {
            errText.text = NET_STATUS_LOADING;
            netLoadingPanel.SetActive(true);
            NewEvent newEvent = NewEvent.GetInstance();
            string url = newEvent.URL + "getwklrank?uid=" + newEvent.uid;
            WWW www = new WWW(url);

            StartCoroutine(connectTest(www, 0));
           
        }
    }

    /// <summary>
    /// Creates the file if it is missing and appends otherwise, so each call adds one more line and
    /// earlier replies remain.
    /// </summary>
    private void CreateFile(string path, string name, string info) {
        StreamWriter sw;
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists) {
            sw = t.CreateText();
        }
        else {
            sw = t.AppendText();
        }
        //以行的形式写入信息
        sw.WriteLine(info);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }

    /// <summary>
    /// Returns null when the file cannot be opened, otherwise every line in order; an empty file
    /// gives an empty list.
    /// </summary>
    private ArrayList LoadFile(string path, string name) {
        //使用流的形式读取
        StreamReader sr = null;
        try {
            sr = File.OpenText(path + "//" + name);
        }
        catch (System.Exception) {
            //路径与名称未找到文件则直接返回空
            return null;
        }
        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null) {
            //一行一行的读取
            //将每一行的内容存入数组链表容器中
            arrlist.Add(line);
        }
        //关闭流
        sr.Close();
        //销毁流
        sr.Dispose();
        //将数组链表容器返回
        return arrlist;
    }

    public IEnumerator connectTest(WWW www,float temTimer)
    {
        // temTimer grows by one frame's deltaTime per pass while each pass waits 0.3 s, so at 60
        // fps about 30 passes, roughly 9 s, run before the loop stops.
        while (!www.isDone && www.error == null && temTimer < 0.5f)
        {
            temTimer += Time.deltaTime;
            yield return new WaitForSeconds(0.3f);
        }
        if (!www.isDone)//在一定时间之后结束，表明服务器未响应
        {
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
            errText.text = NET_STATUS_BUSY;
            netLoadingPanel.SetActive(false);
        }
        else if (www.error != null)
        {
            Debug.Log(www.error);
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
            errText.text = NET_STATUS_ERROR;
            netLoadingPanel.SetActive(false);
        }
        else//获取到了数据
        {
            Debug.Log("www.text == "+www.text);
            // The reply is cached before parsing, so text that fails to parse is written too.
            CreateFile(Application.persistentDataPath, "rankcache.txt", www.text);
            JsonData jd_fromWeb;
            string result;
            try {
                jd_fromWeb = JsonMapper.ToObject(www.text);
                result = jd_fromWeb["result"].ToString();
            }
            catch (System.Exception) {
                // A reply that is not JSON or has no result is a data error.
                connectErr.SetActive(true);
                wrPanel.SetActive(false);
                errText.text = NET_STATUS_ERROR;
                netLoadingPanel.SetActive(false);
                yield break;
            }
            // SetInfo receives the full reply text, not just one field of it.
            if(result == "1")//页面加载
            {
                wrPanel.SetActive(true);
                connectErr.SetActive(false);
                wrPnl.SetInfo(www.text);
            }
            else//服务器返回错误码
            {
                // Any other result shows a retry message and hides the loading object held by
                // wrPnl; the panels are not switched here.
                string data = jd_fromWeb["data"].ToString();
                errText.text = "服务器大叔在打瞌睡,\n请重试...";
                
               
                wrPnl.netLoadingPanel.SetActive(false);
            }
            
           
        }
    }
}
