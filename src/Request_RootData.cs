using UnityEngine;
/// <summary>
/// 返回请求头
/// </summary>
public class Head
{
    /// <summary>
    /// 返回请求码
    /// </summary>
    public string responseCode { get; set; }
    /// <summary>
    /// 返回消息
    /// </summary>
    public string responseMsg { get; set; }
    /// <summary>
    /// 设备号 设备唯一性编号
    /// </summary>
    public string device_no { get; set; }
    /// <summary>
    /// 设备类型
    /// </summary>
    public int device_type { get; set; }
    /// <summary>
    /// 游戏id
    /// </summary>
    public int game_id { get; set; }
    /// <summary>
    /// 渠道id
    /// </summary>
    public int channel_id { get; set; }
    /// <summary>
    /// 游戏内部版本号
    /// </summary>
    public string game_version { get; set; }
    /// <summary>
    /// 手机型号
    /// </summary>
    public string device_model { get; set; }
    /// <summary>
    /// 系统类型
    /// </summary>
    public int os_type { get; set; }
    /// <summary>
    /// 系统信息
    /// </summary>
    public string os_info { get; set; }
    /// <summary>
    /// 网络类型 
    /// </summary>
    public int network_type { get; set; }
    /// <summary>
    /// 时间戳
    /// </summary>
    public string timestamp { get; set; }
    /// <summary>
    /// 令牌信息
    /// </summary>
    public string token { get; set; }
}

///返回请求开单子
public class Body
{
    /// <summary>
    /// 账单游戏名字
    /// </summary>
    public string game_name { get; set; }

    /// <summary>
    /// key
    /// </summary>
    public string key_create_time { get; set; }
    /// <summary>
    /// 兑换档位
    /// </summary>
    public string exchange_gear { get; set; }
    /// <summary>
    /// 请求头失效时间
    /// </summary>
    public string key_expires { get; set; }

    public string key { get; set; }
    /// <summary>
    /// 返回游戏ID
    /// </summary>
    public string game_id { get; set; }
    /// <summary>
    /// 人民币比例
    /// </summary>
    public string ratio { get; set; }
    /// <summary>
    /// 返回这个用户UID
    /// </summary>
    public string uid { get; set; }
    /// <summary>
    /// 返回这个用户名字
    /// </summary>
    public string login_name { get; set; }
    /// <summary>
    /// 返回令牌
    /// </summary>
    public string token { get; set; }
    /// <summary>
    /// 返回验证码
    /// </summary>
    public string code { get; set; }
    /// <summary>
    /// 返回登录账户
    /// </summary>
    public string mobile { get; set; }
    /// <summary>
    /// 奖励金额
    /// </summary>
    public string amount { get; set; }
    /// <summary>
    /// 奖励类别
    /// </summary>
    public int trans_type { get; set; }

    /// <summary>
    /// 总金额
    /// </summary>
    public string total_amount { get; set; }

    /// <summary>
    /// 账单描述
    /// </summary>
    public string content { get; set; }

    public string is_check { get; set; }
}

/// <summary>
/// 结构根
/// </summary>
public class Root
{
    public Head head { get; set; }
    public Body body { get; set; }
}
