/*
 * Posts a UTF-8 string body to a URL with HttpWebRequest and returns the response text; Awake
 * sends one request and logs the result. GetResponseData writes the body, then waits synchronously
 * until the whole response is read. The request and streams are kept in fields so the finally
 * block can close whichever were opened.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Text;
using LitJson;
/// <summary>
/// 发起数据读取请求
/// </summary>
public class ReadJsondata : MonoBehaviour
{
    HttpWebRequest request = null;
    Stream reqstream = null;
    HttpWebResponse response = null;
    Stream streamReceive = null;

    string json = "";
    string JsonPath;


    private void Awake()
    {
        SendDataToService();
    }
    public void SendDataToService()
    {
        // The URL is a fixed prefix with the json field appended.
        string surl = "协商好的Url地址" + json;
        Debug.LogError(GetResponseData(json, surl));


    }
    public string GetResponseData(string JSONData, string Url)
    {
        try
        {
            //转码
            byte[] bys = Encoding.UTF8.GetBytes(JSONData);
            //创建对象
            request = WebRequest.Create(Url) as HttpWebRequest;
            //提交请求数据方式
            request.Method = "POST";
            request.KeepAlive = true;
            // Content length must be set before the request stream is opened.
            request.ContentLength = bys.Length;
            request.ContentType = "application/x-www-form-urlencoded";
            request.Headers.Set("paramaters", "no-cache");
            //写数据
            reqstream = request.GetRequestStream();
            //将要提交的数据写入
            reqstream.Write(bys, 0, bys.Length);
            reqstream.Close();

            //获取响应返回
            request.Timeout = 1000 * 90;

            response = request.GetResponse() as HttpWebResponse;
            streamReceive = response.GetResponseStream();
            Encoding encoding = Encoding.UTF8;
            StreamReader streamReader = new StreamReader(streamReceive, encoding);
            string retString = streamReader.ReadToEnd();
            //关闭
            streamReceive.Close();
            streamReader.Dispose();

            return retString;
        }
        catch (WebException ex)
        {
            // An error status still carries a body. It is returned with "H" prepended, which
            // separates it from the text returned on success; with no response, the error's message.
            if (ex.Response == null) return "H" + ex.Message;
            using (StreamReader streamReader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
            {
                string responseText = streamReader.ReadToEnd();
                return "H" + responseText;
            }
        }
        finally
        {
            //释放资源
            if (reqstream != null) reqstream.Close();
            if (streamReceive != null) streamReceive.Close();
            if (response != null) response.Close();
            if (request != null) request.Abort();
        }
    }
}
