using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

//全局数据与通用函数
public static class GlobaleData
{
    /// <summary>
    /// 千位分隔，例如 "-1234567" 变为 "-1,234,567"
    /// </summary>
    public static string MoneySplit(string money)
    {
        bool isNegative = money.StartsWith("-");
        string digits = isNegative ? money.Substring(1) : money;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < digits.Length; i++)
        {
            if (0 < i && (digits.Length - i) % 3 == 0)
            {
                builder.Append(',');
            }
            builder.Append(digits[i]);
        }
        return (isNegative ? "-" : string.Empty) + builder.ToString();
    }

    /// <summary>
    /// 过 (x0,y0)、(x1,y1) 两点的直线在 x 处的值
    /// </summary>
    public static float LinearFunc(float x0, float x1, float y0, float y1, float x)
    {
        return y0 + (y1 - y0) * (x - x0) / (x1 - x0);
    }

    /// <summary>
    /// 按顺序连接各点的折线在 x 处的值，两端之外取端点的值
    /// </summary>
    public static float GetResultByFunc(List<Vector2> points, float x)
    {
        if (x <= points[0].x)
        {
            return points[0].y;
        }
        for (int i = 1; i < points.Count; i++)
        {
            if (x <= points[i].x)
            {
                return LinearFunc(points[i - 1].x, points[i].x, points[i - 1].y, points[i].y, x);
            }
        }
        return points[points.Count - 1].y;
    }

    /// <summary>
    /// 声望加成的上限
    /// </summary>
    public static int GetSWLimit()
    {
        return 600000;
    }

    /// <summary>
    /// 一次扩充仓库的最大值：下一个目标所需仓库空间的五分之一，至少1000
    /// </summary>
    public static long GetAddCKMaxValue()
    {
        int lvl = (int)Game.GameDataManager.PersonLvl;
        TargetInfo target = Game.GameDataManager.GetTargetInfo(lvl);
        return Math.Max(1000, target.ckSPace / 5);
    }

    public static long GetAddCKMinValue()
    {
        return GetAddCKMaxValue() / 10;
    }

    //存档密钥
    public static string GetFileKey()
    {
        return "solvabex";
    }

    /// <summary>
    /// 存档末尾 "\n&lt;tail  time=\"32位hash\"/&gt;\n&lt;/solvabex&gt;" 的长度
    /// </summary>
    public static int GetFileOffset()
    {
        return 61;
    }

    /// <summary>
    /// 数值的保护值
    /// </summary>
    public static int GetDateKey(int v, int type)
    {
        unchecked
        {
            return (v ^ 0x5A3C96) * 31 + type * 977 + 17;
        }
    }

    public static int ChangeValue(int v, int type)
    {
        return GetDateKey(v, type);
    }

    public static bool DataIsCorrect(int v, ref int key, int type)
    {
        return key == GetDateKey(v, type);
    }

    /// <summary>
    /// 正态分布随机数
    /// </summary>
    public static float NormalRand(float mean, float sd)
    {
        float u1 = 1f - UnityEngine.Random.Range(0f, 1f);
        float u2 = UnityEngine.Random.Range(0f, 1f);
        double z = Math.Sqrt(-2.0 * Math.Log(Math.Max(u1, 1e-7f))) * Math.Cos(2.0 * Math.PI * u2);
        return mean + sd * (float)z;
    }

    /// <summary>
    /// 秒数转 hh:mm:ss
    /// </summary>
    public static string TimeToStr(int seconds)
    {
        seconds = Math.Max(0, seconds);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    public static void SetBtnState(Button btn, bool isEnable)
    {
        btn.interactable = isEnable;
    }

    public static void SetTextState(Text text, BtnState state)
    {
        if (state == BtnState.BtnState_d)
        {
            text.color = GetUIColor(UIColor.huise);
        }
        else if (state == BtnState.BtnState_p)
        {
            text.color = GetUIColor(UIColor.lvse);
        }
        else
        {
            text.color = GetUIColor(UIColor.biaotibai);
        }
    }

    //底部功能按钮选中
    public static void SetBtnSelState(Button btn, bool isSel)
    {
        btn.GetComponent<Image>().color = GetUIColor(isSel ? UIColor.huangse : UIColor.biaotibai);
    }

    //仓库功能按钮选中
    public static void SetBtnSelState2(Button btn, bool isSel)
    {
        btn.transform.Find("Text").GetComponent<Text>().color = GetUIColor(isSel ? UIColor.huangse : UIColor.huise);
    }

    public static Color GetUIColor(UIColor type)
    {
        switch (type)
        {
            case UIColor.hongse1:
                return Color.red;
            case UIColor.huise:
                return new Color(0.5f, 0.5f, 0.5f);
            case UIColor.lvse:
                return new Color(0.2f, 0.8f, 0.2f);
            case UIColor.huangse:
                return new Color(1f, 0.8f, 0.2f);
            default:
                return Color.white;
        }
    }

    //统计事件
    public static void UAPPEvent(GameUAPP_Event type)
    {
        Debug.Log("UAPP event: " + type);
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    public static string GetQQString()
    {
        return "YOUR_QQ_GROUP";
    }

    /// <summary>
    /// 显示给玩家的购买识别码：存档的keyindex加上商品序号
    /// </summary>
    public static string GetKeyString(int keyindex, int index)
    {
        return string.Format("{0:D7}{1}", keyindex % 10000000, index % 10);
    }

    public static int CDKLength()
    {
        return 8;
    }

    //激活码由激活码服务器校验
    public static bool IsVaildCDK(int keyindex, string cdk, int index)
    {
        return ActivationCodeServer.CheckCode(keyindex, cdk, index);
    }

    public static string GetServerStr(string key)
    {
        return ActivationCodeServer.LookUp(key);
    }

    public static string GetGameVersion()
    {
        return "1.0.0";
    }

    public static string GetGameURl(MyPlatformType type)
    {
        return "YOUR_GAME_URL";
    }

    public static int GetCarSize()
    {
        return LgManager.GetCarCount();
    }

    public static int GetShaTanSize()
    {
        return LgManager.GetShaTanCount();
    }
}
