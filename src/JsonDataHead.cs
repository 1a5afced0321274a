using UnityEngine;
//请求头
public class JsonDataHead
{
    /// <summary>
    /// 设备号 设备唯一性编号
    /// </summary>
    public string device_no;
    /// <summary>
    /// 设备类型
    /// </summary>
    public int device_type;
    /// <summary>
    /// 游戏id
    /// </summary>
    public int game_id;
    /// <summary>
    /// 渠道id
    /// </summary>
    public int channel_id;
    /// <summary>
    /// 游戏内部版本号
    /// </summary>
    public string game_version;
    /// <summary>
    /// 手机型号
    /// </summary>
    public string device_model;
    /// <summary>
    /// 系统类型
    /// </summary>
    public int os_type;
    /// <summary>
    /// 系统信息
    /// </summary>
    public string os_info;
    /// <summary>
    /// 网络类型 
    /// </summary>
    public int network_type;
    /// <summary>
    /// 时间戳
    /// </summary>
    public string timestamp;
    /// <summary>
    /// 令牌信息
    /// </summary>
    public string token;

}
