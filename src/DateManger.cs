/*
 * Singleton for the game's arbitrary-size numbers, coin bookkeeping and task lists. Numbers are
 * kept as strings of decimal digits so they can exceed int range. AddString, SubtractionString,
 * multipy and RandomStr work on them digit by digit, and TransformationCoin formats them with unit
 * suffixes. Coin changes flow from AddCoin, which Init also subscribes to the EARNINGSPERSECOND
 * message, through AddString to SetCoin, which saves under COINNUM and broadcasts "UpdateCoin".
 * IsHaveFinishTask combines table rows from ReadTaskDate or ReadAchievementDate with counters
 * saved in UserFileData and returns entries ordered as claimable, in progress, then claimed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameFrameWork;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class DateManger
{
    /// <summary>
    /// Shared instance, created lazily by Getinstance without any locking.
    /// </summary>
    protected static DateManger Instance;

    /// <summary>
    /// Suffixes indexed by the number of three-digit groups removed: index 1 is "K", 2 is "M", and
    /// so on up to 20, "pp". A number with more than 20 groups to remove, over 63 digits, indexes
    /// past the end.
    /// </summary>
    private string[] UnitOfMeasurement;
    public static DateManger Getinstance()
    {
        // Init runs only on this first creation, so the AddCoin listener is registered exactly
        // once.
        if (Instance == null)
        {
            Instance = new DateManger();
            Instance.Init();
        }
        return Instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        UnitOfMeasurement = new string[]
        {
            "", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii", "jj", "kk", "ll", "mm", "nn", "oo", "pp"
        };
        Messenger.AddListener<string>(ConfgName.EARNINGSPERSECOND, AddCoin);
    }

    public string aaaaa;

    /// <summary>
    /// 时间转字符串
    /// </summary>
    /// <param name="Times"></param>
    /// <returns></returns>
    public string countDown(long Times)
    {
        // Converts a count of seconds to "m:ss" with minutes uncapped: 3725 gives "62:05" and 7
        // gives "0:07".
        int minutes = (int)(Times / 60);
        int seconds = (int)(Times % 60);
        string str1 = seconds.ToString();
        if (seconds < 10)
        {
            str1 = "0" + seconds;
        }
        return minutes + ":" + str1;
    }

    /// <summary>
    /// 转化数值转换字符串
    /// </summary>
    /// <param name="Num"></param>
    /// <param name="digit"></param>
    [LuaCallCSharp(GenFlag.No)]
    public string TransformationCoin(string Num, int digit = 2)
    {
        // Removes three digits at a time from the right until at most three remain, counting the
        // removed groups in Jifen. It then appends up to digit of the following digits, truncated
        // rather than rounded. For "1234567" with digit 2: Num shrinks to "1" with Jifen 2,
        // tempStr "234567" is cut to "23", and the result is "1.23M". Input of three digits or
        // fewer is returned trimmed but otherwise unchanged.
        Num = Num.Trim();
        int Jifen = 0;
        int Num_lengths = Num.Length;
        string OldNum = Num;
        while (Num_lengths > 3)
        {
            Num = Num.Remove(Num_lengths - 3);
            Jifen++;
            Num_lengths = Num.Length;
        }
        if (Jifen != 0)
        {
            // Everything after the leading group; its first digit characters become the fractional
            // part.
            string tempStr = OldNum.Substring(Num.Length);
            if (tempStr.Length > digit)
            {
                tempStr = tempStr.Remove(digit);
            }
            Num = Num + "." + tempStr + UnitOfMeasurement[Jifen];
        }
        return Num;
    }

    /// <summary>
    /// 字符串相加
    /// </summary>
    /// <param name="AddNum"></param>
    /// <param name="NowCoinNum"></param>
    [LuaCallCSharp(GenFlag.No)]
    public string AddString(string AddNum, string NowCoinNum)
    {
        // Adds two digit strings from the rightmost digit leftward, carrying 1 whenever a column
        // reaches 10. If either string contains any non-digit, such as '-' or '.', NowCoinNum is
        // returned unchanged.
        AddNum = AddNum.Trim();
        NowCoinNum = NowCoinNum.Trim();
        if (!isNum(AddNum) || !isNum(NowCoinNum))
        {
            return NowCoinNum;
        }
        string Str1 = "";
        int Number1;
        int Number2;
        int AddOne = 0;
        int ResultNumber;
        int addIndex = 0;
        int coinIndex = 0;
        // The loop runs until both strings are used up and no carry is left. For "958" + "67", the
        // columns give 5, 2 and 0 with carries, and the final carry adds a leading 1, giving
        // "1025".
        while (true)
        {
            bool addNumUsedUp = false;
            addIndex++;
            if (addIndex <= AddNum.Length)
            {
                char temp = AddNum[AddNum.Length - addIndex];
                int.TryParse(temp.ToString(), out Number1);
            }
            else
            {
                Number1 = 0;
                addNumUsedUp = true;
            }
            coinIndex++;
            if (coinIndex <= NowCoinNum.Length)
            {
                char temp = NowCoinNum[NowCoinNum.Length - coinIndex];
                int.TryParse(temp.ToString(), out Number2);
            }
            else
            {
                Number2 = 0;
                // The stop check sits only here, so the loop keeps going while AddNum still has
                // digits or a carry is pending.
                if (addNumUsedUp && AddOne == 0)
                {
                    break;
                }
            }
            ResultNumber = Number2 + Number1 + AddOne;

            if (ResultNumber >= 10)
            {
                Str1 = Str1.Insert(0, (ResultNumber % 10).ToString());
                AddOne = 1;
            }
            else
            {
                Str1 = Str1.Insert(0, ResultNumber.ToString());
                AddOne = 0;
            }
        }
        return Str1;
    }

    /// <summary>
    /// 字符串相减
    /// </summary>
    /// <param name="Subtrahend"></param>
    /// <param name="Minuend"></param>
    /// <param name="DifferenceValue"></param>
    /// <returns> if be negative number ||  not is a Num false</returns>
    [LuaCallCSharp(GenFlag.No)]
    public bool SubtractionString(string Subtrahend, string Minuend, out string DifferenceValue)
    {
        // Computes Minuend minus Subtrahend. It returns false when either input has a non-digit or
        // the result would be negative, and DifferenceValue is then "0" or "".
        Subtrahend = Subtrahend.Trim();
        Minuend = Minuend.Trim();
        DifferenceValue = "";
        string Str1 = "";
        if (!isNum(Subtrahend) || !isNum(Minuend))
        {
            return false;
        }
        bool isNonNegative = true;
        int Number1;
        int Number2;
        int AddOne = 0;
        // Decides the sign before subtracting. A shorter Minuend is smaller; with equal lengths,
        // the first differing digit from the left decides. Equal numbers leave isNonNegative true,
        // and the result is "0".
        if (Minuend.Length < Subtrahend.Length)
        {
            isNonNegative = false;
        }
        else if (Minuend.Length == Subtrahend.Length)
        {
            for (int i = 0; i < Subtrahend.Length; i++)
            {
                Debug.Log(int.Parse(Minuend[i].ToString()) < int.Parse(Subtrahend[i].ToString()));
                if (int.Parse(Minuend[i].ToString()) < int.Parse(Subtrahend[i].ToString()))
                {
                    isNonNegative = false;
                    break;
                }
                if (int.Parse(Minuend[i].ToString()) > int.Parse(Subtrahend[i].ToString()))
                {
                    isNonNegative = true;
                    break;
                }
            }
        }
        if (isNonNegative)
        {
            int index = 0;
            while (true)
            {
                index++;
                if (index <= Subtrahend.Length)
                {
                    char temp = Subtrahend[Subtrahend.Length - index];
                    int.TryParse(temp.ToString(), out Number1);
                }
                else
                {
                    Number1 = 0;
                }
                // The loop ends after the Minuend's last digit. A sign check has already ruled out
                // a borrow remaining at that point.
                if (index > Minuend.Length)
                {
                    break;
                }
                char temp1 = Minuend[Minuend.Length - index];
                int.TryParse(temp1.ToString(), out Number2);
                int ResultNumber = 0;
                // Column subtraction with borrow. For "1002" − "7": 2−7 borrows to give 5, the two
                // zeros each become 9 and pass the borrow on, and 1−1 gives 0. Str1 becomes
                // "0995".
                if (Number2 - AddOne >= Number1)
                {
                    ResultNumber = Number2 - AddOne - Number1;
                    AddOne = 0;
                }
                else
                {
                    ResultNumber = Number2 - AddOne + 10 - Number1;
                    AddOne = 1;
                }

                Str1 = Str1.Insert(0, ResultNumber.ToString());
            }

        }

        bool IsInsertChange = false;
        for (int position = 0; position < Str1.Length; position++)
        {
            // Leading zeros are skipped until the first non-zero digit, and then every digit is
            // kept, so "0995" becomes "995".
            if (Str1[position].ToString() != "0" | IsInsertChange)
            {
                IsInsertChange = true;
                DifferenceValue += Str1[position].ToString();
            }
        }

        if (string.IsNullOrEmpty(DifferenceValue))
        {
            DifferenceValue = "0";
        }
        return isNonNegative;
    }

    /// <summary>
    /// 字符串相乘
    /// </summary>
    /// <param name="num1"></param>
    /// <param name="num2"></param>
    [LuaCallCSharp(GenFlag.No)]
    public string multipy(string num1, string num2)
    {
        // The zero shortcut runs before trimming and only matches exactly "0".
        if (num1.Equals("0") || num2.Equals("0"))
            return "0";
        num1 = num1.Trim();
        num2 = num2.Trim();
        int PointLength = 0;
        // Removes the decimal points and records how many fractional digits the two factors have
        // together, so the product can be computed on whole digit strings.
        DecimalPoint(num1, num2, out num1, out num2, out PointLength);

        var length1 = num1.Length;
        var length2 = num2.Length;
        int[] temp = new int[length1 + length2];
        for (var i = length2 - 1; i >= 0; i--)
        {
            for (var j = length1 - 1; j >= 0; j--)
            {

                char LChar = num2[i];
                char Rchar = num1[j];
                var result = int.Parse(LChar.ToString()) * int.Parse(Rchar.ToString());
                // Each cell collects the product of one digit pair, with no carries yet. For "12"
                // × "15", temp becomes [0,1,7,10].
                temp[i + j + 1] += result;
            }
        }
        var sum = 0;
        // Carry pass from the right. [0,1,7,10] becomes [0,1,8,0], which reads "0180".
        for (var i = temp.Length - 1; i >= 0; i--)
        {
            var cur = (temp[i] + sum) % 10;
            sum = (temp[i] + sum) / 10;
            temp[i] = cur;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (var item in temp)
        {
            sb.Append(item);

        }
        var str = sb.ToString();

        while (str.Length > 0 && str[0] == '0')
        {
            str = str.Substring(1);
        }
        // Drops the fractional digits instead of placing a point, so the result is truncated to an
        // integer. "12" × "1.5" multiplies to "180", and removing one digit gives "18".
        if (PointLength != 0)
        {
            str = str.Length > PointLength ? str.Remove(str.Length - PointLength) : "0";
        }
        return str;
    }

    /// <summary>
    /// 随机数字符串
    /// </summary>
    /// <param name="MaxValue"></param>
    /// <param name="MinValue"></param>
    [LuaCallCSharp(GenFlag.No)]
    public string RandomStr(string MaxValue, string MinValue)
    {
        // Returns a digit string between MinValue and MaxValue inclusive, with leading zeros
        // stripped. When MaxValue is below MinValue, the range becomes "0" and MinValue comes
        // back.
        string NowStr = "";
        string RangeStr = "";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        SubtractionString(MinValue, MaxValue, out RangeStr);
        bool IsMax = false;
        foreach (var item in RangeStr)
        {
            int digit = 0;
            // While every digit so far has matched the range digit, the next digit is limited to 0
            // through that digit; Unity's integer Random.Range excludes its upper bound. After the
            // first smaller digit, any digit 0–9 is allowed. With range "50", a first digit of 5
            // forces 0, while 3 lets the second digit be anything, giving up to "39".
            if (!IsMax)
            {
                int max = int.Parse(item.ToString());
                digit = UnityEngine.Random.Range(0, max + 1);
                if (digit < max)
                {
                    IsMax = true;
                }
            }
            else
            {
                digit = UnityEngine.Random.Range(0, 10);
            }
            sb.Append(digit);
        }
        // Shifts the random offset up by the minimum. For Min "100" and an offset of "37", the
        // result is "137".
        NowStr = AddString(MinValue, sb.ToString());
        while (NowStr.Length > 0 && NowStr[0] == '0')
        {
            NowStr = NowStr.Substring(1);
        }
        return NowStr;

    }


    /// <summary>
    /// 统计小数点位数
    /// </summary>
    /// <param name="num1"></param>
    /// <param name="num2"></param>
    /// <param name="Str1"></param>
    /// <param name="str2"></param>
    /// <param name="Pointlength"></param>
    [LuaCallCSharp(GenFlag.No)]
    private void DecimalPoint(string num1, string num2, out string Str1, out string str2, out int Pointlength)
    {
        // For each number, counts the characters after its first '.' and adds the counts together,
        // then removes every '.'. For "1.25" and "3.5", Pointlength is 3 and the outputs are "125"
        // and "35". Counting starts one character after the dot because the check comes before On1
        // is set.
        Pointlength = 0;
        bool On1 = false, On2 = false;
        for (int i = 0; i < num1.Length; i++)
        {
            char value = num1[i];
            if (On1)
            {
                Pointlength = Pointlength + 1;
            }
            if (value.ToString() == "." && !On1)
            {
                On1 = true;
            }
        }
        for (int i = 0; i < num2.Length; i++)
        {
            char value = num2[i];
            if (On2)
            {
                Pointlength = Pointlength + 1;
            }
            if (value.ToString() == "." && !On2)
            {
                On2 = true;
            }
        }
        Str1 = num1.Replace(".", "");
        str2 = num2.Replace(".", "");
    }

    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="AddNum"></param>
    [LuaCallCSharp(GenFlag.No)]
    public void AddCoin(string AddNum)
    {
        // A coin value that was never saved counts as zero.
        string SaveNum = UserFileData.GetInstance().GetStringForKey(ConfgName.COINNUM);
        if (string.IsNullOrEmpty(SaveNum))
        {
            SaveNum = "0";
        }
        string ThisTimeCoin = AddString(AddNum, SaveNum);
        // If AddNum has a non-digit, AddString returns the old total. That total is still saved
        // and "UpdateCoin" is still broadcast.
        SetCoin(ThisTimeCoin);
    }

    /// <summary>
    /// 判断是否为数字字符串
    /// </summary>
    /// <param name="Change"></param>
    [LuaCallCSharp(GenFlag.No)]
    private bool isNum(string Change)
    {
        // Tests each character separately with int.TryParse, so only digits pass. An empty string
        // passes as well.
        bool allDigits = true;
        foreach (var item in Change)
        {
            int value = 0;
            if (!int.TryParse(item.ToString(), out value))
            {
                allDigits = false;
                break;
            }
        }
        return allDigits;

    }

    /// <summary>
    /// 将参数额金币数量设置到数据结构中
    /// </summary>
    /// <param name="ThisTimeCoin"></param>
    [LuaCallCSharp(GenFlag.No)]
    public void SetCoin(string ThisTimeCoin)
    {
        // The value is saved before the broadcast so that listeners handling "UpdateCoin" read the
        // new total.
        UserFileData.GetInstance().SetStringForKey(ConfgName.COINNUM, ThisTimeCoin);
        Messenger.Broadcast("UpdateCoin");
    }

    //--------新模式---
    #region 兑换现金
    /// <summary>
    /// 增加兑换金币
    /// </summary>
    /// <param name="addnum">金额</param>
    [LuaCallCSharp(GenFlag.No)]
    public void AddExchangeGoldCoins(int addnum)
    {
        // Adds to the saved int balance and stores the amount added under NEWADDCOIN. The server
        // call and the change broadcast then follow.
        UserFileData.GetInstance().SetIntForKey(ConfgName.EXCHANGEGOLDCOINS, UserFileData.GetInstance().GetIntForKey(ConfgName.EXCHANGEGOLDCOINS) + addnum);
        UserFileData.GetInstance().SetIntForKey(ConfgName.NEWADDCOIN, addnum);
        // 兑换现金数量改变
        ServerMag.Instance.GoldExchange((int)LXChange.收入, false);
        Messenger.Broadcast("ChangeExchangeGoldCoins");
    }
    /// <summary>
    /// 减少兑换金额
    /// </summary>
    /// <param name="reduceNum">减少额</param>
    [LuaCallCSharp(GenFlag.No)]
    public bool ReduceExchangeGoldCoins(int reduceNum, out bool isSshouji)
    {
        // Has three outcomes. A balance below reduceNum returns false with isSshouji false. A
        // sufficient balance without a bound phone returns false, sets isSshouji true and
        // broadcasts a tip. Otherwise the amount is deducted and true is returned: a balance of
        // 100 with reduceNum 30 leaves 70, and a reduceNum equal to the balance is allowed.
        bool IsBuy = false;
        int NowExchangeGoldCoins = UserFileData.GetInstance().GetIntForKey(ConfgName.EXCHANGEGOLDCOINS);
        isSshouji = false;
        if (NowExchangeGoldCoins >= reduceNum)
        {
            if (!UserFileData.GetInstance().GetBoolForKey(ConfgName.ISBINDCELLPHONE))
            {
                IsBuy = false;
                isSshouji = true;
                Messenger.Broadcast<string>("OpenTipsPanelTwo", "请先绑定手机号");
            }
            else
            {
                IsBuy = true;
                UserFileData.GetInstance().SetIntForKey(ConfgName.EXCHANGEGOLDCOINS, NowExchangeGoldCoins - reduceNum);
                UserFileData.GetInstance().SetIntForKey(ConfgName.NEWADDCOIN, reduceNum);
                ServerMag.Instance.GoldExchange((int)LXChange.支出, true);
                Messenger.Broadcast("ChangeExchangeGoldCoins");
            }
        }
        else
        {
            IsBuy = false;
        }
        return IsBuy;

    }
    /// <summary>
    /// 是否具有可以购买的猫
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    public bool IsCanBuy()
    {
        // The saved slots are separated by '_'. The method returns true as soon as any slot is
        // exactly "0"; an empty saved string yields one empty slot and returns false.
        var catSlots = UserFileData.GetInstance().GetStringForKey(ConfgName.CATDATE).Split('_');
        bool IsBuy = false;
        foreach (var item in catSlots)
        {
            if (item == "0")
            {
                IsBuy = true;
                break;
            }

        }
        return IsBuy;
    }

    /// <summary>
    /// 判断是否有可领取的任务
    /// </summary>
    /// <param name="getWhat">1:获取日常||获取成就</param>
    /// <param name="TaskList">日常任务</param>
    /// <param name="AchievementList">成就</param>
    [LuaCallCSharp(GenFlag.No)]
    public bool IsHaveFinishTask(int getWhat, out List<Teskdetial> TaskList, out List<Teskdetial> AchievementList)
    {
        // getWhat 1 fills TaskList, while 2 or 3 fills AchievementList; any other value returns
        // false with both lists empty. The return value is true when at least one entry is
        // complete but not yet claimed.
        bool is_can_receipt = false;
        string Type_KeySave = "";
        string NowDay = TimeMag.GetInstance.ThisTimeDay();
        List<Teskdetial> UncollectedList = new List<Teskdetial>();
        List<Teskdetial> UnlockedList = new List<Teskdetial>();
        List<Teskdetial> HaveReceivedList = new List<Teskdetial>();
        int ReadLength = 0;
        TaskList = new List<Teskdetial>();
        int CurNeedValue = 0; // 静态表
        float ProgressSpeed = 0;
        AchievementList = new List<Teskdetial>();
        if (getWhat == 1)
        {
            ReadLength = ReadTaskDate.GetInstance().GetValue();
            for (int i = 0; i < ReadLength; i++)
            {
                // Task type codes "1" to "6" each select a per-day counter key, built from a
                // prefix plus today's day string.
                switch (ReadTaskDate.GetInstance().GetValue(i, ReadTaskDate.Horizontal.Type))
                {
                    case "1":
                        Type_KeySave = ConfgName.SIGNTHISDAY + NowDay;
                        break;
                    case "2":
                        Type_KeySave = ConfgName.WATCHVIDEOTIME + NowDay;
                        break;
                    case "3":
                        Type_KeySave = ConfgName.BUYCATINSHOP + NowDay;
                        break;
                    case "4":
                        Type_KeySave = ConfgName.LUCKYDRAWTIMES + NowDay;
                        break;
                    case "5":
                        Type_KeySave = ConfgName.SYNTHESISCATTIMES + NowDay;
                        break;
                    case "6":
                        Type_KeySave = ConfgName.UPGRADECATTIMES + NowDay;
                        break;
                }
                CurNeedValue = int.Parse(ReadTaskDate.GetInstance().GetValue(i, ReadTaskDate.Horizontal.NeedValue));
                // The float division keeps partial progress: a saved count of 2 with NeedValue 3
                // gives about 0.67, where integer division would give 0.
                ProgressSpeed = UserFileData.GetInstance().GetIntForKey(Type_KeySave) / (float)CurNeedValue;
                // Progress of 1 or more with the "Get" flag set counts as claimed (1). Without the
                // flag it is claimable (2) and makes the method return true. Anything below 1 is
                // in progress (3).
                if (ProgressSpeed >= 1)
                {
                    if (UserFileData.GetInstance().GetBoolForKey(Type_KeySave + "Get"))
                    {
                        HaveReceivedList.Add(GetTeskdetial(i, ProgressSpeed, 1, Type_KeySave));
                        continue;
                    }
                    UncollectedList.Add(GetTeskdetial(i, ProgressSpeed, 2, Type_KeySave));
                    is_can_receipt = true;
                    continue;
                }
                UnlockedList.Add(GetTeskdetial(i, ProgressSpeed, 3, Type_KeySave));
            }
            //排序
            foreach (var item in UncollectedList)
            {
                TaskList.Add(item);
            }
            foreach (var item in UnlockedList)
            {
                TaskList.Add(item);
            }
            foreach (var item in HaveReceivedList)
            {
                TaskList.Add(item);
            }
        }
        if (getWhat == 2 || getWhat == 3)
        {
            UncollectedList.Clear();
            UnlockedList.Clear();
            HaveReceivedList.Clear();
            ReadLength = ReadAchievementDate.GetInstance().GetValue();
            for (int i = 0; i < ReadLength; i++)
            {
                string TypeT = ReadAchievementDate.GetInstance().GetValue(i, ReadAchievementDate.Horizontal.Type);
                CurNeedValue = int.Parse(ReadAchievementDate.GetInstance().GetValue(i, ReadAchievementDate.Horizontal.NeedValue));
                if (TypeT == "1")//解锁猫
                {
                    // An unlock achievement counts as complete as soon as the stored unlock count
                    // for that level reaches 1.
                    Type_KeySave = ConfgName.UNLOCKLEVELOFCAT + CurNeedValue;
                    ProgressSpeed = UserFileData.GetInstance().GetIntForKey(Type_KeySave) / 1f;
                }

                if (ProgressSpeed >= 1)
                {
                    if (UserFileData.GetInstance().GetBoolForKey(Type_KeySave + "Get"))
                    {
                        HaveReceivedList.Add(GetAchievmnent(i, ProgressSpeed, 1, Type_KeySave));
                        continue;
                    }
                    UncollectedList.Add(GetAchievmnent(i, ProgressSpeed, 2, Type_KeySave));
                    is_can_receipt = true;
                    continue;
                }
                UnlockedList.Add(GetAchievmnent(i, ProgressSpeed, 3, Type_KeySave));
            }
            //排序
            foreach (var item in UncollectedList)
            {
                // Entries are appended as claimable first, then in progress, then claimed, keeping
                // table order within each group. The task list above uses the same order.
                AchievementList.Add(item);
            }
            foreach (var item in UnlockedList)
            {
                AchievementList.Add(item);
            }
            foreach (var item in HaveReceivedList)
            {
                AchievementList.Add(item);
            }

        }
        return is_can_receipt;

    }
    /// <summary>
    /// 数据雏形 
    /// </summary>
    /// <param name="index"></param>
    /// <param name="ValueSpeed"></param>
    /// <param name="GetType"></param>
    /// <param name="KeySave"></param>
    /// <returns></returns>
    private Teskdetial GetTeskdetial(int index, float ValueSpeed, int GetType, string KeySave)
    {
        // Builds one display entry from task-table row index. Progress above 1 is clamped to 1,
        // and the codes 1, 2 and 3 become HaveReceived, Uncollected and Unlocked; any other code
        // leaves State at its default. The row's RewardType column is stored in TaskType.
        Teskdetial detail = new Teskdetial();
        detail.ID = ReadTaskDate.GetInstance().GetValue(index, ReadTaskDate.Horizontal.ID);
        if (ValueSpeed > 1)
        {
            ValueSpeed = 1;
        }
        detail.SpeedOfProgress = ValueSpeed;
        switch (GetType)
        {
            case 1:
                detail.State = Teskdetial.FinishType.HaveReceived;
                break;
            case 2:
                detail.State = Teskdetial.FinishType.Uncollected;
                break;
            case 3:
                detail.State = Teskdetial.FinishType.Unlocked;
                break;
        }
        detail.KeySave = KeySave;
        detail.RewardNum = ReadTaskDate.GetInstance().GetValue(index, ReadTaskDate.Horizontal.RewardNum);
        detail.TaskType = ReadTaskDate.GetInstance().GetValue(index, ReadTaskDate.Horizontal.RewardType);
        detail.TaskContent = ReadTaskDate.GetInstance().GetValue(index, ReadTaskDate.Horizontal.Content);
        return detail;
    }


    /// <summary>
    /// Same construction as GetTeskdetial, but it reads its columns from the achievement table
    /// through ReadAchievementDate.
    /// </summary>
    private Teskdetial GetAchievmnent(int index, float ValueSpeed, int GetType, string KeySave)
    {
        Teskdetial detail = new Teskdetial();
        detail.ID = ReadAchievementDate.GetInstance().GetValue(index, ReadAchievementDate.Horizontal.ID);
        if (ValueSpeed > 1)
        {
            ValueSpeed = 1;
        }
        detail.SpeedOfProgress = ValueSpeed;
        switch (GetType)
        {
            case 1:
                detail.State = Teskdetial.FinishType.HaveReceived;
                break;
            case 2:
                detail.State = Teskdetial.FinishType.Uncollected;
                break;
            case 3:
                detail.State = Teskdetial.FinishType.Unlocked;
                break;
        }
        detail.KeySave = KeySave;
        detail.RewardNum = ReadAchievementDate.GetInstance().GetValue(index, ReadAchievementDate.Horizontal.RewardNum);
        detail.TaskType = ReadAchievementDate.GetInstance().GetValue(index, ReadAchievementDate.Horizontal.RewardType);
        detail.TaskContent = ReadAchievementDate.GetInstance().GetValue(index, ReadAchievementDate.Horizontal.Content);
        return detail;
    }

    #endregion
}
