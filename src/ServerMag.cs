/*
 * Talks to the game's HTTP backend from a Unity component. Lua-exposed methods fill a request
 * header from device info and stored values, build the JSON by hand, and for every request but
 * initialization encrypt it with DESEncrypt and wrap it with the stored session id.
 * SendDataToService then starts a POST coroutine. GetResponseData waits for the reply and switches
 * on the request type captured at send time: it decrypts the reply, parses it with LitJson, and
 * writes results into UserFileData or broadcasts UI messages through Messenger. The login, SMS,
 * bind and exchange methods refuse to start while a shared gate is closed, and each handled reply
 * reopens it. A successful sign-in or token check chains into a cloud download, whose handler
 * saves the downloaded data and then re-applies login values cached on this object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using System.Net;
using System;
using LitJson;
using System.Security.Cryptography;
using XLua;
using GameFrameWork;

/// <summary>
/// Marks the class for xLua hotfix injection in stateless mode, so its methods can be replaced from
/// Lua at run time.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]

public class ServerMag : MonoBehaviour
{
    /// <summary>
    /// Tags each outgoing request. GetResponseData copies the current value when a request starts
    /// and picks its response handling from that copy.
    /// </summary>
    private enum PostType
    {
        Initialization, //初始化
        SignIn, //登录
        TokenLogin, //token登录
        SendingSMS,  //发送验证码
        BindMobileNumber, //绑定手机号
        GoldExchange,//兑换金币
        sendMess,   //主动上传文件数据（云）
        getmess //下载文件数据（云）
    };
    private string ReturnStr;
    /// <summary>
    /// Shared request and response model. JsonData and the request methods write into json.head and
    /// json.body, and each parsed reply replaces the whole object, so later requests build on
    /// whatever object the last reply produced.
    /// </summary>
    private Root json;             //得到的Json数据
    private HttpWebRequest request = null;

    private Stream reqstream = null;

    private HttpWebResponse response = null;

    private Stream streamReceive = null;

    private string Keys; //秘钥
    private string Ivs; //向量

    /// <summary>
    /// Endpoint for the next send. Each request method overwrites it before calling
    /// SendDataToService, which passes the current value to the coroutine.
    /// </summary>
    private string url = "http://game-api.example/app/game/init";

    /// <summary>
    /// Request gate. Gated methods return an empty string while it is false and clear it when they
    /// start a request. GetResponseData sets it back to true after handling any reply, including
    /// failed ones.
    /// </summary>
    private bool isgetOe = true;//是否请求

    public static ServerMag Instance;

    /// <summary>
    /// Final body for the next send: plain JSON for initialization and a session-id wrapper around
    /// encrypted JSON for the rest. SendDataToService reads it at call time, so it must be set just
    /// before that call.
    /// </summary>
    private string JsonDate;//加密数据上传


    private PostType postType;//类型

    /// <summary>
    /// Counts LoginOne retries after a "40001" sign-in reply. Nothing shown resets it, so retries
    /// stop for good once it reaches 5.
    /// </summary>
    private int numTime = 0;//次数

    /// <summary>
    /// Set from GoldExchange's idJian argument. When true, the exchange handler skips coin
    /// deduction and most tips, though the "400017" branch still shows its tip.
    /// </summary>
    private bool IsJianfa = false;//是否还钱

    private string filePath; //文件路径
    private string filePathTmp; //文件缓存
    private const string fileName = "userdata.dat";//文件名
    private const string fileNameTmp = "userdataTmp.dat";//文件名TMp
    /// <summary>
    /// Set to true as soon as a cloud-download reply is handled, before decryption, so it also
    /// becomes true when that request failed or returned nothing.
    /// </summary>
    public bool IsLoadingComplete = false;  //是否把从云获取的数据加载完成
    /// <summary>
    /// Login results held between the sign-in or token reply and the cloud-download reply. The
    /// download handler writes each non-empty one to UserFileData and then clears it to an empty
    /// string.
    /// </summary>
    private string getToken;
    private string getUId;
    private string getUserName;
    private string getChangeCoin;
    /// <summary>
    /// Session id, key and IV parsed from the initialization reply. They are stored at once and
    /// also kept here so the download handler can store them again after saving downloaded data.
    /// </summary>
    private string getsessionid;
    private string getDesKey;
    private string getDesIv;
    /// <summary>
    /// is_check from the initialization reply, stored under "GetGetGetGet" both immediately and
    /// again after a download with content.
    /// </summary>
    private string IsReady;
    /// <summary>
    /// Creates json with an empty head and body so JsonData can write header fields before any
    /// reply has been parsed. Also makes this component the static Instance; if several exist, the
    /// last one to wake wins.
    /// </summary>
    void Awake()
    {
        filePath = GetInternalPath() + "/" + fileName;
        filePathTmp = ServerMag.GetInternalPath() + "/" + fileNameTmp;
        json = new Root();
        Head head = new Head();
        Body body = new Body();
        json.body = body;
        json.head = head;

        Instance = this;
    }
    //获取存储路径
    public static string GetInternalPath()
    {
        return "";
    }

    /// <summary>
    /// Fills the header fields shared by every request, leaving only the timestamp and body fields
    /// to each caller. The token comes from UserFileData, yet Initialization, LoginOne and
    /// SendingSMS still write an empty token into their JSON text.
    /// </summary>
    void JsonData()//填json的数据
    {
        json.head.device_no = DeviceIdentifier;
        // The literal 04 is simply the int 4.
        json.head.device_type = 04; //设备类型
        json.head.game_id = 20013;//游戏ID

        json.head.channel_id = 1009;
        json.head.game_version = Get_game_version();
        json.head.device_model = DeviceModel;
        json.head.os_type = Get_os_Type;
        json.head.network_type = Get_network_type;
        json.head.token = UserFileData.GetInstance().GetStringForKey("Token");//获取Token
    }
    //获取Json数据
    private void GetJsonString()
    {


    }
    /// <summary>
    /// Sends plain JSON with no session wrapper, because its reply supplies the session id, key and
    /// IV stored for later requests. Returns "" when the gate is closed and otherwise null from
    /// SendDataToService; the reply is handled asynchronously.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    ////初始化
    public string Initialization()
    {
        if (isgetOe == false)
        {

            return "";
        }
        isgetOe = false;

        JsonData();
        postType = PostType.Initialization;
        url = "http://game-api.example/app/game/init";
        json.head.os_type = 1;
        json.head.timestamp = TimeMag.GetInstance.GetFinishUtc() ?? "";

        // Built by concatenation without escaping, so header values must not contain quotes or
        // backslashes. Numeric fields are written unquoted and the body is empty.
        JsonDate = "{\"body\":{},\"head\":{\"device_no\":\"" + json.head.device_no + "\",\"device_type\":" + json.head.device_type + ",\"game_id\":" + json.head.game_id + ",\"channel_id\":" + json.head.channel_id + ",\"game_version\":\"" + json.head.game_version + "\",\"device_model\":\"" + json.head.device_model + "\",\"os_type\":" + json.head.os_type + ",\"os_info\":\"" + json.head.os_info + "\",\"network_type\":" + json.head.network_type + ",\"timestamp\":\"" + json.head.timestamp + "\",\"token\":\"\"}}";


        return SendDataToService();

    }
    /// <summary>
    /// Sign-in uses the same header as initialization, encrypted and wrapped as
    /// {"session_id":...,"data":...} with the stored SessionId. Initialization's reply must
    /// therefore have been handled first.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    ////登录第一步，发送应用初始化请求
    public string LoginOne()
    {
        if (isgetOe == false)
        {

            return "";
        }
        isgetOe = false;
        JsonData();
        postType = PostType.SignIn;
        url = "http://game-api.example/app/game/login";

        json.head.timestamp = TimeMag.GetInstance.GetFinishUtc() ?? "";

        JsonDate = "{\"body\":{},\"head\":{\"device_no\":\"" + json.head.device_no + "\",\"device_type\":" + json.head.device_type + ",\"game_id\":" + json.head.game_id + ",\"channel_id\":" + json.head.channel_id + ",\"game_version\":\"" + json.head.game_version + "\",\"device_model\":\"" + json.head.device_model + "\",\"os_type\":" + json.head.os_type + ",\"os_info\":\"" + json.head.os_info + "\",\"network_type\":" + json.head.network_type + ",\"timestamp\":\"" + json.head.timestamp + "\",\"token\":\"\"}}";
        JsonDate = DESEncrypt.Encrypt_(JsonDate);
        JsonDate = "{\"session_id\":\"" + UserFileData.GetInstance().GetStringForKey("SessionId") + "\",\"data\":\"" + JsonDate + "\"}";

        return SendDataToService();
    }
    /// <summary>
    /// Token check using the UserId and Token stored by an earlier sign-in. uid is written
    /// unquoted, so it must be numeric text for the body to be valid JSON. Success chains into
    /// GetMess like sign-in.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    ////登录第二步，发送应用初始化请求
    public string LoginTwo()
    {
        if (isgetOe == false)
        {

            return "";
        }
        isgetOe = false;
        JsonData();
        postType = PostType.TokenLogin;
        url = "http://game-api.example/app/game/checkToken";
        json.head.timestamp = TimeMag.GetInstance.GetFinishUtc() ?? "";
        json.body.uid = UserFileData.GetInstance().GetStringForKey("UserId");
        json.body.token = UserFileData.GetInstance().GetStringForKey("Token");
        JsonDate = "{\"body\":{\"uid\":" + json.body.uid + "},\"head\":{\"device_no\":\"" + json.head.device_no + "\",\"device_type\":" + json.head.device_type + ",\"game_id\":" + json.head.game_id + ",\"channel_id\":" + json.head.channel_id + ",\"game_version\":\"" + json.head.game_version + "\",\"device_model\":\"" + json.head.device_model + "\",\"os_type\":" + json.head.os_type + ",\"os_info\":\"" + json.head.os_info + "\",\"network_type\":" + json.head.network_type + ",\"timestamp\":\"" + json.head.timestamp + "\",\"token\":\"" + json.head.token + "\"}}";

        JsonDate = DESEncrypt.Encrypt_(JsonDate);
        JsonDate = "{\"session_id\":\"" + UserFileData.GetInstance().GetStringForKey("SessionId") + "\",\"data\":\"" + JsonDate + "\"}";
        return SendDataToService();

    }

    //发送验证码
    [LuaCallCSharp(GenFlag.No)]
    public string SendingSMS()
    {

        // Requests a verification code for the number stored under "mobil". The handler only
        // reports the outcome through tip messages and stores nothing.
        if (isgetOe == false)
        {

            return "";
        }
        isgetOe = false;
        JsonData();
        postType = PostType.SendingSMS;
        url = "http://game-api.example/app/game/sendCode";
        json.head.timestamp = TimeMag.GetInstance.GetFinishUtc() ?? "";
        json.body.mobile = UserFileData.GetInstance().GetStringForKey("mobil");
        json.head.token = UserFileData.GetInstance().GetStringForKey("Token");
        JsonDate = "{\"head\":{\"game_version\":\"" + json.head.game_version + "\",\"device_model\":\"" + json.head.device_model + "\",\"os_info\":\"" + json.head.os_info + "\",\"os_type\":" + json.head.os_type + ",\"device_no\":\"" + json.head.device_no + "\",\"device_type\":" + json.head.device_type + ",\"network_type\":" + json.head.network_type + ",\"channel_id\":" + json.head.channel_id + ",\"game_id\":" + json.head.game_id + ",\"timestamp\":\"" + json.head.timestamp + "\",\"token\":\"\"},\"body\":{\"mobile\":\"" + json.body.mobile + "\"}}";
        // Logs the JSON before encryption, phone number included.
        Debug.Log(JsonDate);
        JsonDate = DESEncrypt.Encrypt_(JsonDate);
        JsonDate = "{\"session_id\":\"" + UserFileData.GetInstance().GetStringForKey("SessionId") + "\",\"data\":\"" + JsonDate + "\"}";
        return SendDataToService();

    }
    //绑定手机号
    [LuaCallCSharp(GenFlag.No)]
    public string BindMobileNumber()
    {
        // Sends uid, mobile and the code stored under "PhoneMessage". Here uid is quoted, unlike
        // in LoginTwo and GoldExchange.
        if (isgetOe == false)
        {

            return "";
        }
        isgetOe = false;
        JsonData();
        postType = PostType.BindMobileNumber;
        url = "http://game-api.example/app/game/bindMobile";
        json.head.timestamp = TimeMag.GetInstance.GetFinishUtc() ?? "";
        json.body.uid = UserFileData.GetInstance().GetStringForKey("UserId");
        json.body.mobile = UserFileData.GetInstance().GetStringForKey("mobil");
        json.body.code = UserFileData.GetInstance().GetStringForKey("PhoneMessage");
        JsonDate = "{\"head\":{\"game_version\":\"" + json.head.game_version + "\",\"device_model\":\"" + json.head.device_model + "\",\"os_info\":\"" + json.head.os_info + "\",\"os_type\":" + json.head.os_type + ",\"device_no\":\"" + json.head.device_no + "\",\"device_type\":" + json.head.device_type + ",\"network_type\":" + json.head.network_type + ",\"channel_id\":" + json.head.channel_id + ",\"game_id\":" + json.head.game_id + ",\"timestamp\":\"" + json.head.timestamp + "\",\"token\":\"" + json.head.token + "\"},\"body\":{\"uid\":\"" + json.body.uid + "\",\"code\":\"" + json.body.code + "\",\"mobile\":\"" + json.body.mobile + "\"}}";
        JsonDate = DESEncrypt.Encrypt_(JsonDate);
        JsonDate = "{\"session_id\":\"" + UserFileData.GetInstance().GetStringForKey("SessionId") + "\",\"data\":\"" + JsonDate + "\"}";
        return SendDataToService();

    }
    //--金币兑换

    [LuaCallCSharp(GenFlag.No)]
    public string GoldExchange(int trans_type, bool idJian = false)  //trans_type 1:代表现金 2:代表金币
    {
        // trans_type 2 sends the NewAddCoinNumSevel amount and 1 sends WillToChangeCatBi. Any
        // other value leaves json.body.amount as the last request or reply set it. idJian is kept
        // in IsJianfa for the response handler.
        if (isgetOe == false)
        {

            return "";
        }
        isgetOe = false;
        IsJianfa = idJian;
        // Stored so the response handler, which runs later, knows which trans_type this request
        // used. Only type 1 is deducted on a "40000" reply.
        UserFileData.GetInstance().SetIntForKey("GoldExchange", trans_type);
        JsonData();
        postType = PostType.GoldExchange;
        url = "http://game-api.example/app/game/exchange";
        json.body.uid = UserFileData.GetInstance().GetStringForKey("UserId");

        if (trans_type == 2)
        {
            json.body.amount = UserFileData.GetInstance().GetIntForKey("NewAddCoinNumSevel") + "";
        }
        else if (trans_type == 1)
        {
            json.body.amount = UserFileData.GetInstance().GetIntForKey("WillToChangeCatBi") + "";
        }


        json.body.trans_type = trans_type;
        json.head.timestamp = TimeMag.GetInstance.GetFinishUtc() ?? "";
        // uid and amount are unquoted numbers and trans_type is quoted text; uid 12, amount 200
        // and type 1 give "uid":12,"amount":200,"trans_type":"1".
        JsonDate = "{\"body\":{\"uid\":" + json.body.uid + ",\"amount\":" + json.body.amount + ",\"trans_type\":\"" + json.body.trans_type + "\"},\"head\":{\"device_no\":\"" + json.head.device_no + "\",\"device_type\":" + json.head.device_type + ",\"game_id\":" + json.head.game_id + ",\"channel_id\":" + json.head.channel_id + ",\"game_version\":\"" + json.head.game_version + "\",\"device_model\":\"" + json.head.device_model + "\",\"os_type\":" + json.head.os_type + ",\"os_info\":\"" + json.head.os_info + "\",\"network_type\":" + json.head.network_type + ",\"timestamp\":\"" + json.head.timestamp + "\",\"token\":\"" + json.head.token + "\"}}";
        JsonDate = DESEncrypt.Encrypt_(JsonDate);
        JsonDate = "{\"session_id\":\"" + UserFileData.GetInstance().GetStringForKey("SessionId") + "\",\"data\":\"" + JsonDate + "\"}";
        return SendDataToService();

    }
    //设置网络文件
    [LuaCallCSharp(GenFlag.No)]
    public void Setetring(string value)
    {
        // Uploads a string to the cloud store. Unlike the gated methods it neither checks nor
        // closes isgetOe, yet handling its reply still reopens the gate.
        url = "http://game-api.example/app/game/addConfig";
        JsonData();
        postType = PostType.sendMess;
        // Wraps value in quotes, UTF-8 encodes and base64-encodes it, then quotes the base64 so it
        // drops into the body as a JSON string. For value abc the encoded text is the five
        // characters "abc" including quotes, and the getmess handler strips those quotes after
        // decoding.
        json.body.content = "\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes("\"" + value + "\"")) + "\"";
        json.head.timestamp = TimeMag.GetInstance.GetFinishUtc() ?? "";
        json.body.uid = UserFileData.GetInstance().GetStringForKey("UserId");
        JsonDate = "{\"head\":{\"game_version\":\"" + json.head.game_version + "\",\"device_model\":\"" + json.head.device_model + "\",\"os_info\":\"" + json.head.os_info + "\",\"os_type\":" + json.head.os_type + ",\"device_no\":\"" + json.head.device_no + "\",\"device_type\":" + json.head.device_type + ",\"network_type\":" + json.head.network_type + ",\"channel_id\":" + json.head.channel_id + ",\"game_id\":" + json.head.game_id + ",\"timestamp\":\"" + json.head.timestamp + "\",\"token\":\"" + json.head.token + "\"},\"body\":{\"content\":" + json.body.content + "}}";
        JsonDate = DESEncrypt.Encrypt_(JsonDate);
        JsonDate = "{\"session_id\":\"" + UserFileData.GetInstance().GetStringForKey("SessionId") + "\",\"data\":\"" + JsonDate + "\"}";
        SendDataToService();
    }
    //获取网络文件
    [LuaCallCSharp(GenFlag.No)]
    public void GetMess()
    {
        // Downloads the cloud data with an empty body. It is called directly and after a
        // successful sign-in or token check, and like Setetring it bypasses the gate.
        url = "http://game-api.example/app/game/queryConfig";
        JsonData();
        postType = PostType.getmess;
        json.head.timestamp = TimeMag.GetInstance.GetFinishUtc() ?? "";
        json.body.uid = UserFileData.GetInstance().GetStringForKey("UserId");
        JsonDate = "{\"head\":{\"game_version\":\"" + json.head.game_version + "\",\"device_model\":\"" + json.head.device_model + "\",\"os_info\":\"" + json.head.os_info + "\",\"os_type\":" + json.head.os_type + ",\"device_no\":\"" + json.head.device_no + "\",\"device_type\":" + json.head.device_type + ",\"network_type\":" + json.head.network_type + ",\"channel_id\":" + json.head.channel_id + ",\"game_id\":" + json.head.game_id + ",\"timestamp\":\"" + json.head.timestamp + "\",\"token\":\"" + json.head.token + "\"},\"body\":{}}";
        JsonDate = DESEncrypt.Encrypt_(JsonDate);
        JsonDate = "{\"session_id\":\"" + UserFileData.GetInstance().GetStringForKey("SessionId") + "\",\"data\":\"" + JsonDate + "\"}";
        SendDataToService();
    }
    /// <summary>
    /// Starts the coroutine with the current JsonDate and url and returns null at once, so results
    /// arrive only through UserFileData and broadcasts. Gated methods return "" instead when
    /// blocked, which lets callers tell a sent request from a refused one.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    public string SendDataToService()
    {

        StartCoroutine(GetResponseData(JsonDate, url));
        return null;
    }
    /// <summary>
    /// Posts JSONData as raw UTF-8 with a JSON content type, waits for the reply, then handles it
    /// by request type. On an HTTP error the received text stays empty and the switch still runs
    /// with it.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    //返回数据
    public IEnumerator GetResponseData(string JSONData, string Url)
    {

        byte[] postBytes = Encoding.UTF8.GetBytes(JSONData);
        // Copied before the first yield because a request started while this one waits overwrites
        // postType. Without the copy, this reply would be handled as the newer type.
        PostType type = postType;//请求发出时的类型
        using UnityWebRequest unityWebRequest = new UnityWebRequest(Url, "POST");
        unityWebRequest.uploadHandler = new UploadHandlerRaw(postBytes);
        unityWebRequest.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
        unityWebRequest.downloadHandler = new DownloadHandlerBuffer();
        yield return unityWebRequest.SendWebRequest();
        string _recivedData = "";
        if (string.IsNullOrEmpty(unityWebRequest.error))
        {
            _recivedData = unityWebRequest.downloadHandler.text;
        }
        else
        {
            Debug.Log("Http 请求失败");
            Debug.Log(unityWebRequest.error);
        }
        // Every branch except initialization decrypts first. When the decrypted text is empty,
        // json is not replaced, so the code checks below read the previously parsed response.
        switch (type)
        {
            //上传初始化数据已经获取
            case PostType.Initialization:
                // The initialization reply is plain JSON and is skipped entirely when empty.
                if (string.IsNullOrEmpty(_recivedData)) break;
                json = JsonMapper.ToObject<Root>(_recivedData);
                UserFileData.GetInstance().SetStringForKey("GameName", json.body.game_name);
                UserFileData.GetInstance().SetStringForKey("Key_create_time", json.body.key_create_time);
                UserFileData.GetInstance().SetStringForKey("ExChangeGear", json.body.exchange_gear);
                // Seconds since the Unix epoch of key_create_time in UTC, plus one hour; a create
                // time of 1970-01-01 00:10:00 UTC gives 600 + 3600 = 4200. Convert.ToDateTime uses
                // the current culture and throws on text it cannot parse.
                long Hsfsdf = (long)((Convert.ToDateTime(json.body.key_create_time).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds / 1000) + 3600;
                print(Hsfsdf);
                UserFileData.GetInstance().SetStringForKey("key_expires", Hsfsdf + "");
                UserFileData.GetInstance().SetStringForKey("GameId", json.body.game_id);
                // Keeps the text after the first colon, so "1:100" stores "100". A ratio without a
                // colon throws.
                UserFileData.GetInstance().SetStringForKey("Ratio", json.body.ratio.Split(':')[1]);
                // key must hold at least three colon-separated segments, each with a fixed number
                // of characters cut off both ends. Segment 0 drops 3 leading and 5 trailing
                // characters, so a 20-character segment yields the 12 characters at indices 3 to
                // 14.
                string[] DataStr = json.body.key.Split(':');
                DataStr[0] = DataStr[0].Substring(3, DataStr[0].Length - 8);
                // Segment 1 drops 4 leading and 7 trailing characters, then base64-decodes the
                // rest as UTF-8; a 19-character segment leaves 8 characters to decode.
                DataStr[1] = System.Text.Encoding.GetEncoding("utf-8").GetString(Convert.FromBase64String(DataStr[1].Substring(4, DataStr[1].Length - 11)));
                // Segment 2 drops 9 leading and 2 trailing characters before decoding. A segment
                // shorter than its trimmed amount makes Substring throw.
                DataStr[2] = System.Text.Encoding.GetEncoding("utf-8").GetString(Convert.FromBase64String(DataStr[2].Substring(9, DataStr[2].Length - 11)));
                IsReady = json.body.is_check;
                // Cached as well as stored below so the download handler writes these values again
                // after saving downloaded data.
                getsessionid = DataStr[0];
                getDesKey = DataStr[1];
                getDesIv = DataStr[2];
                UserFileData.GetInstance().SetStringForKey("GetGetGetGet", IsReady);
                UserFileData.GetInstance().SetStringForKey("SessionId", DataStr[0]);
                UserFileData.GetInstance().SetStringForKey("DesKey", DataStr[1]);
                UserFileData.GetInstance().SetStringForKey("DesIv", DataStr[2]);
                break;
            //登陆第一本已经获取
            case PostType.SignIn:
                _recivedData = DESEncrypt.Decrypt_(_recivedData);
                if (!string.IsNullOrEmpty(_recivedData))
                {
                    json = JsonMapper.ToObject<Root>(_recivedData);
                }
                // Reopens the gate first because LoginOne returns "" while isgetOe is false.
                // numTime < 5 allows four retries, so at most five sign-in requests in total.
                if (json.head.responseCode == "40001")
                {
                    numTime++;
                    if (numTime < 5)
                    {
                        isgetOe = true;
                        LoginOne();
                    }

                }
                else if (!string.IsNullOrEmpty(_recivedData) && json.head.responseCode == "40000")
                {
                    getUId = json.body.uid;
                    getToken = json.body.token;
                    getUserName = json.body.login_name;
                    if (!string.IsNullOrEmpty(json.body.total_amount))
                    {
                        getChangeCoin = json.body.total_amount;
                    }
                    UserFileData.GetInstance().SetStringForKey("UserId", json.body.uid);
                    UserFileData.GetInstance().SetStringForKey("LoginName", json.body.login_name);
                    UserFileData.GetInstance().SetStringForKey("Token", json.body.token);

                    GetMess();

                }
                break;
            case PostType.TokenLogin://登录第二步已经获取
                _recivedData = DESEncrypt.Decrypt_(_recivedData);
                if (!string.IsNullOrEmpty(_recivedData))
                {
                    json = JsonMapper.ToObject<Root>(_recivedData);
                }

                // "40013" is a no-op, and any code other than "40000" is ignored as well.
                if (json.head.responseCode == "40013")
                {

                }
                else if (!string.IsNullOrEmpty(_recivedData) && json.head.responseCode == "40000")
                {
                    getToken = json.body.token;
                    if (!string.IsNullOrEmpty(json.body.total_amount))
                    {
                        getChangeCoin = json.body.total_amount;
                    }
                    GetMess();
                }
                break;
            //发送验证嘛已经回复
            case PostType.SendingSMS:
                _recivedData = DESEncrypt.Decrypt_(_recivedData);
                if (!string.IsNullOrEmpty(_recivedData))
                {
                    json = JsonMapper.ToObject<Root>(_recivedData);
                }
                MonoBehaviour.print(json.head.responseCode);
                // Outcome codes map to tip texts broadcast on "OpenTipsPanelTwo"; unlisted codes
                // show nothing.
                if (json.head.responseCode == "40001")
                {
                    Debug.Log("发送失败");
                    Messenger.Broadcast("OpenTipsPanelTwo", "发送失败");
                }
                else if (json.head.responseCode == "400020")
                {
                    Debug.Log("验证码已存在");
                    Messenger.Broadcast("OpenTipsPanelTwo", "验证码已存在");
                }
                else if (json.head.responseCode == "40000")
                {
                    Debug.Log("发送成功");
                    Messenger.Broadcast("OpenTipsPanelTwo", "发送成功");
                }
                break;
            //绑定手机号
            case PostType.BindMobileNumber:
                _recivedData = DESEncrypt.Decrypt_(_recivedData);
                print(_recivedData);
                if (!string.IsNullOrEmpty(_recivedData))
                {
                    json = JsonMapper.ToObject<Root>(_recivedData);
                }
                var bindResponseCode = json.head.responseCode;
                print(json.head.responseCode + "***" + bindResponseCode);
                // "40000" and "400024" both mark the phone as bound and close BindCellPhonePanel.
                if (bindResponseCode == "40000")//绑定成功
                {
                    Debug.Log("绑定成功");
                    UserFileData.GetInstance().SetBoolForKey("IsBindCellPhone", true);
                    UIManager.GetInstance().CloseUIForms("BindCellPhonePanel");
                    Messenger.Broadcast("OpenTipsPanelTwo", "绑定成功");
                    Messenger.Broadcast("UpdateTixianjiemain");
                }
                else if (bindResponseCode == "40001")//绑定失败
                {
                    Debug.Log("绑定失败");
                    Messenger.Broadcast("OpenTipsPanelTwo", "绑定失败");

                }
                else if (bindResponseCode == "400024")//该已绑定
                {
                    MonoBehaviour.print("0000");
                    UserFileData.GetInstance().SetBoolForKey("IsBindCellPhone", true);
                    UIManager.GetInstance().CloseUIForms("BindCellPhonePanel");
                    Messenger.Broadcast("OpenTipsPanelTwo", "该手机号已绑定");
                    Messenger.Broadcast("UpdateTixianjiemain");
                }
                else if (bindResponseCode == "400022")//验证码错误
                {
                    Messenger.Broadcast("OpenTipsPanelTwo", "验证码错误");
                    Debug.Log("验证码错误");
                }
                else if (bindResponseCode == "400021")//验证码过期
                {
                    Messenger.Broadcast("OpenTipsPanelTwo", "验证码已过期");
                    Debug.Log("验证码已过期");
                }
                // Broadcast after every bind reply, so success and already-bound replies send
                // "UpdateTixianjiemain" twice.
                Messenger.Broadcast("UpdateTixianjiemain");
                break;
            //提现
            case PostType.GoldExchange:
                _recivedData = DESEncrypt.Decrypt_(_recivedData);
                if (!string.IsNullOrEmpty(_recivedData))
                {
                    json = JsonMapper.ToObject<Root>(_recivedData);
                }
                var exchangeResponseCode = json.head.responseCode;
                // On "40000" only trans_type 1 is deducted: ExchangeGoldCoins minus
                // WillToChangeCatBi, so 500 - 200 = 300. The key "DuiHuanGuodeID" plus the
                // YaoquduihuandeId value is then set true. int.Parse throws if WillToChangeCatBi
                // is not an integer string.
                if (exchangeResponseCode == "40000")
                {
                    if (IsJianfa == false)
                    {
                        if (UserFileData.GetInstance().GetIntForKey("GoldExchange") == 1)
                        {
                            UserFileData.GetInstance().SetIntForKey("ExchangeGoldCoins", UserFileData.GetInstance().GetIntForKey("ExchangeGoldCoins") - int.Parse(UserFileData.GetInstance().GetStringForKey("WillToChangeCatBi")));
                            Messenger.Broadcast("ChangeExchangeGoldCoins");
                            UserFileData.GetInstance().SetBoolForKey("DuiHuanGuodeID" + UserFileData.GetInstance().GetIntForKey("YaoquduihuandeId"), true);
                            Messenger.Broadcast("OpenTipsPanelTwo", "提现成功");
                            Messenger.Broadcast("UpdateTixianjiemain");
                        }
                    }

                }
                else if (exchangeResponseCode == "40001")//失败
                {
                    if (IsJianfa == false)
                    {
                        Messenger.Broadcast("OpenTipsPanelTwo", "提现失败");
                        Debug.Log("失败");
                    }
                }
                else if (exchangeResponseCode == "400017")//未关联公众号和未认证
                {
                    Messenger.Broadcast("OpenTipsPanelTwo", "请先关注官方公众号，并在公众号中小游戏用户验证完成身份验证");
                    Debug.Log("未关注官方公众号并验证身份");
                }
                else if (exchangeResponseCode == "400029")//审核中
                {
                    if (IsJianfa == false)
                    {
                        UserFileData.GetInstance().SetIntForKey("ExchangeGoldCoins", UserFileData.GetInstance().GetIntForKey("ExchangeGoldCoins") - int.Parse(UserFileData.GetInstance().GetStringForKey("WillToChangeCatBi")));
                        Messenger.Broadcast("OpenTipsPanelTwo", "审核中");
                        Messenger.Broadcast("UpdateTixianjiemain");
                    }
                }
                break;
            //下载文件数据
            case PostType.getmess:
                IsLoadingComplete = true;
                _recivedData = DESEncrypt.Decrypt_(_recivedData);
                if (!string.IsNullOrEmpty(_recivedData))
                {
                    json = JsonMapper.ToObject<Root>(_recivedData);
                }
                // Empty content calls UserFileData.SetMess and leaves the cached login values in
                // place for a later download reply.
                if (string.IsNullOrEmpty(json.body.content))
                {
                    UserFileData.GetInstance().SetMess();
                }
                else
                {
                    // Base64-decodes the content and strips its first and last character,
                    // reversing Setetring's quoting: the five decoded characters "abc" become
                    // Substring(1, 3) = abc. Decoded text shorter than two characters throws. The
                    // data is saved only on "40000", but cached values are re-applied for any code
                    // when content is non-empty.
                    byte[] contentBytes = Convert.FromBase64String(json.body.content);
                    string contentText = System.Text.Encoding.GetEncoding("utf-8").GetString(contentBytes);
                    string savedData = System.Text.Encoding.GetEncoding("utf-8").GetString(contentBytes).Substring(1, contentText.Length - 2);
                    if (json.head.responseCode == "40000")
                    {
                        UserFileData.GetInstance().SaveFileData(savedData, true);
                    }
                    // Each cached value is written after SaveFileData, so these keys end with this
                    // session's login values. Each is then cleared so it is applied only once.
                    if (!string.IsNullOrEmpty(getUId))//获取用户ID
                    {
                        UserFileData.GetInstance().SetStringForKey("UserId", getUId);
                        getUId = "";
                    }
                    if (!string.IsNullOrEmpty(getToken))//获取用户
                    {
                        UserFileData.GetInstance().SetStringForKey("Token", getToken);
                        getToken = "";
                    }
                    if (!string.IsNullOrEmpty(getUserName))//名字
                    {
                        UserFileData.GetInstance().SetStringForKey("LoginName", getUserName);
                        getUserName = "";
                    }
                    if (!string.IsNullOrEmpty(getChangeCoin))//兑换金币
                        {
                        UserFileData.GetInstance().SetStringForKey("ExchangeGoldCoins", getChangeCoin);
                        getChangeCoin = "";
                        Messenger.Broadcast("ChangeExchangeGoldCoins");
                    }
                    if (!string.IsNullOrEmpty(getsessionid))//会话ID
                    {
                        UserFileData.GetInstance().SetStringForKey("SessionId", getsessionid);
                        getsessionid = "";
                    }
                    if (!string.IsNullOrEmpty(getDesKey))//秘钥
                    {
                        UserFileData.GetInstance().SetStringForKey("DesKey", getDesKey);
                        getDesKey = "";
                    }
                    if (!string.IsNullOrEmpty(getDesIv))//向量
                    {
                        UserFileData.GetInstance().SetStringForKey("DesIv", getDesIv);
                        getDesIv = "";
                    }
                    if (!string.IsNullOrEmpty(IsReady))//进入游戏验证
                    {
                        UserFileData.GetInstance().SetStringForKey("GetGetGetGet", IsReady);
                        IsReady = "";
                    }
                }


                break;
        }
        // Reopens the gate after every handled reply, whichever method sent it. An exception in a
        // branch above stops the coroutine before this line and leaves the gate closed.
        isgetOe = true;
        // Yielding a string only makes Unity wait one frame; the text is not delivered to
        // SendDataToService's caller.
        yield return _recivedData;
    }
    [LuaCallCSharp(GenFlag.No)]
    IEnumerator SendMessage(UnityWebRequest unityWebRequest)
    {
        yield return unityWebRequest.downloadHandler.text;
    }


    #region public 获取手机的设备码
    /// <summary>
    /// 获取手机的设备码
    /// </summary>
    /// <returns></returns>
    public string DeviceIdentifier
    {
        // Sent as device_no in every request header.
        get { return SystemInfo.deviceUniqueIdentifier; }
    }
    #endregion

    #region public 获取手机的设备型号

    /// <summary>
    /// 获取手机的设备型号
    /// </summary>
    public string DeviceModel
    {
        // Sent as device_model and inserted into the JSON unescaped.
        get { return SystemInfo.deviceModel; }
    }
    #endregion

    #region private  游戏版本
    private string Get_game_version()
    {
        // Fixed text sent as game_version.
        return "1.0";
    }
    #endregion


    #region private  手机操作系统类型
    /// <summary>
    /// 手机操作系统类型
    /// </summary>
    private int Get_os_Type
    {
        // Always 1, the same value Initialization also sets explicitly.
        get { return 1; }
    }
    #endregion

    #region private  手机接入互联网的方式
    /// <summary>
    /// 手机接入互联网的方式
    /// </summary>
    private int Get_network_type
    {
        get
        {
            // Maps Unity reachability: not reachable gives 1, carrier data 2 and local area
            // network 3, with 10 as the fallback for any other value.
            int Type = 10;
            switch (Application.internetReachability)
            {
                case NetworkReachability.NotReachable:Type = 1; break;
                case NetworkReachability.ReachableViaLocalAreaNetwork: Type = 3; break;
                case NetworkReachability.ReachableViaCarrierDataNetwork: Type = 2; break;
            }
            return Type;
        }
    }
    #endregion
}
