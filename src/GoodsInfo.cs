/*
 * Models one goods type: its stock count, a pending restock order with a countdown, a level and an
 * unlocked flag. BeginJinHuo sizes an order and starts the countdown. UpdateEvent reduces it by
 * each dt, and FinishJH, or DirFinishJH at once, moves the ordered amount into stock. KCToHJ and
 * DiuQi take amounts back out of stock, moving them onto a HuoJiaInfo shelf or discarding them.
 * Space, profit, price, unlock level and restock time are derived from LgManager base data, the
 * goods type and Game.GameDataManager.PersonLvl. Save and Open round-trip the mutable state as XML
 * attributes.
 */
using System;
using UnityEngine;
using System.Xml;
/// <summary>
/// 商品
/// </summary>
public class GoodsInfo : CellDataInfo
{
    /// <summary>
    /// The type is fixed by the constructor; the GoodsSmallType property has no setter.
    /// </summary>
    GoodsSmallType samlltype;
    int goodLvl;//商品等级
    bool isOpen;//是否解锁
    long kc_num;//库存数量
    long jh_num;//进货数量
    /// <summary>
    /// The remaining countdown of the pending order, reduced by each dt passed to UpdateEvent; it
    /// is meaningful only while jh_num is above 0.
    /// </summary>
    float jh_time;//进货时间

    /// <summary>
    /// jh_num and jh_time keep their defaults of 0, so a new instance has no pending order.
    /// </summary>
    public GoodsInfo(GoodsSmallType type)
    {
        samlltype = type;
        Level = 1;
        KCNum = 0;
        isOpen = false;
    }

    /// <summary>
    /// 商品库存量
    /// </summary>
    /// <value>The kc_num.</value>
    public long KCNum
    {
        get { return kc_num; }
        set { kc_num = value; }
    }

    /// <summary>
    /// 商品进货量
    /// </summary>
    /// <value>The jh_num.</value>
    public long JHNum
    {
        get { return jh_num; }
        private set { jh_num = value; }
    }

    /// <summary>
    /// 商品进货的剩余时间
    /// </summary>
    /// <returns>The jhtime.</returns>
    public int GetJHTime()
    {
        // Reports 0 whenever no order is pending, whatever jh_time holds. Otherwise the time is
        // rounded up, so 2.1 shows as 3.
        if (JHNum == 0)
        {
            return 0;
        }
        return (int)Mathf.Ceil(jh_time);
    }

    public float GetJHTime2()
    {
        if(JHNum == 0)
        {
            return 0;
        }
        // Unrounded variant that clamps a negative remainder to 0.
        return  Mathf.Max(0,jh_time);
    }

    //接收货物(kc.装箱)
    public void HJtoKC(long num)
    {
        // Adds num exactly as given, with no clamp or space check.
        KCNum += num;
    }

    /// <summary>
    /// 库存转换货架1个  (kc -> hj.上架)
    /// </summary>
    /// <returns>The toh.</returns>
    public long KCToHJ(HuoJiaInfo info)
    {
        // Moves min(stock, max(0, free shelf space)). With 30 free and 12 in stock, 12 move and
        // stock drops to 0. With negative space, 0 move, and ShangJia is still called with 0.
        long space = info.GetSpace();
        space = Math.Max(0, space);
        space = Math.Min(KCNum,space);
        KCNum -= space;
        info.ShangJia(samlltype, space);
        Debug.Log(info.GetName() + "上架" + GetName() + ":" + space);
        return space;
    }

    /// <summary>
    /// 商品丢弃num 
    /// </summary>
    /// <param name="n">N.</param>
    public long DiuQi(long num)
    {
        // Non-positive requests return 0 untouched. Otherwise the amount is capped at stock: with
        // 8 in stock, a request for 20 removes and returns 8.
        if(num <= 0)
        {
            return 0;
        }
        num = Math.Max(0, num);
        num = Math.Min(num, KCNum);
        KCNum -= num;
        return num;
    }


    /// <summary>
    /// 开始进货
    /// </summary>
    /// <returns><c>true</c>, if jinhuo was begined, <c>false</c> otherwise.</returns>
    /// <param name="num">Number.</param>
    public long BeginJinHuo(long num)
    {
        // Caps the request at GetCanJinHuoMaxNum and then replaces any pending order outright:
        // jh_num is overwritten rather than added to, and the countdown restarts at the full
        // GetNeedJHTime. No money is deducted here.
        if (num <= 0)
        {
            return 0;
        }
        num = Math.Max(0, num);
        long shownum = 0;
        num = Math.Min(num, GetCanJinHuoMaxNum(ref shownum));
        jh_num = num;
        jh_time = GetNeedJHTime();
        return num;
    }
    /// <summary>
    /// 完成进货
    /// </summary>
    /// <returns><c>true</c>, if jinhuo was finished, <c>false</c> otherwise.</returns>
    private void FinishJH()
    {
        // Stock must be credited before JHNum is zeroed, or the ordered amount would be lost.
        KCNum += JHNum;
        JHNum = 0;
        jh_time = 0;
        Debug.Log("完成进货：" + GetName());
    }
    /// <summary>
    /// 进货每秒跟新数据
    /// </summary>
    /// <param name="dt">Deltatime.</param>
    public override void UpdateEvent(float dt)
    {
        UpdateJHEvent(dt);
    }

    private void UpdateJHEvent(float dt)
    {
        // The countdown runs only while an order is pending. The small threshold absorbs float
        // residue, and any overshoot past zero is discarded when FinishJH resets jh_time.
        if(0 < jh_num)
        {
            jh_time -= dt;
            if(jh_time <= 0.00001f)
            {
                FinishJH();
            }
        }
    }
    /// <summary>
    /// 是否正在进货
    /// </summary>
    /// <returns><c>true</c>, if jh ing was ised, <c>false</c> otherwise.</returns>
    public bool IsJhIng()
    {
        return 0 < JHNum;
    }

    /// <summary>
    /// 加速完成
    /// </summary>
    public void DirFinishJH()
    {
        // Completes the order regardless of the time left; with no order pending it adds 0 and
        // resets the countdown.
        FinishJH();
    }

    public int GetJHFinishZS()
    {
        return 1;
    }

    //============================================================
    /// <summary>
    /// 库存的单个空间
    /// </summary>
    /// <returns>The space.</returns>
    public long GetSpace()
    {
        // Total space taken by stock: per-unit space times count, e.g. 3 times 40 gives 120.
        return GetSingleSpace() * kc_num;
    }
    /// <summary>
    /// 进货的时候占用的空间
    /// </summary>
    /// <returns>The jin huo space.</returns>
    public long GetJinHuoSpace()
    {
        return GetSingleSpace()*jh_num;
    }
    /// <summary>
    /// 单条消耗的库存空间
    /// </summary>
    /// <returns>The single space.</returns>
    public int GetSingleSpace()
    {
        // Per-unit space comes from LgManager base data for this type and does not depend on
        // Level.
        TempGoodsInfo info = LgManager.GetGoodsBaseInfo(GoodsSmallType);
        int baseSpace = info.space;
        return baseSpace;
    }
    /// <summary>
    /// 单条某种货物的利润
    /// </summary>
    /// <returns>The single li run.</returns>

    public long GetSingleLiRun()
    {
        TempGoodsInfo info = LgManager.GetGoodsBaseInfo(GoodsSmallType);
        // Equals lirun times Level, e.g. a base lirun of 5 at Level 3 gives 15.
        int liran = info.lirun + info.lirun * (Level -1);
        return liran;
    }
    /// <summary>
    /// 顾客的卖价
    /// </summary>
    /// <returns>The sell price.</returns>
    public long GetSellPrice()
    {
        TempGoodsInfo info = LgManager.GetGoodsBaseInfo(GoodsSmallType);
        long singlelindun = GetSingleLiRun();
        long jingjia = info.jingjia;
        // The sell price is profit plus jingjia, the same per-unit figure GetJinHuoCost charges,
        // so the per-unit margin equals GetSingleLiRun.
        return singlelindun + jingjia;
    }
    /// <summary>
    /// 进货需要的时间
    /// </summary>
    /// <returns>The jHT ime.</returns>
    public int GetNeedJHTime()
    {
        // The total is (player level + 1) * 20 plus a per-type freight. Each branch is a
        // lower-bound test, so the first group start the type reaches wins; this relies on the
        // group starts ranking in the order tested. For example, at level 2 a type three past
        // OuShi takes 60 + 70 + 24 = 154.
        int persongLvl = (int)Game.GameDataManager.PersonLvl;
        int totalFreight = (persongLvl + 1) * 20;
        int singlefreight = 120;
        if(GoodsSmallType.OuShi <= GoodsSmallType)
        {
            singlefreight = 70 + ((int)GoodsSmallType - (int)GoodsSmallType.OuShi) * 8;
        }
        else if(GoodsSmallType.GuCheQiJia <= GoodsSmallType)
        {
            singlefreight = 60 +  ((int)GoodsSmallType - (int)GoodsSmallType.GuCheQiJia) * 7;
        }
        else if(GoodsSmallType.HuaZhuangPinMaoBi <= GoodsSmallType)
        {
            singlefreight = 55 + ((int)GoodsSmallType - (int)GoodsSmallType.HuaZhuangPinMaoBi) * 6;
        }
        else if(GoodsSmallType.QingGanKatongDianJi <= GoodsSmallType)
        {
            singlefreight = 50 + ((int)GoodsSmallType - (int)GoodsSmallType.QingGanKatongDianJi) * 5;
        }
        else if(GoodsSmallType.YaCangZhuanShi <= GoodsSmallType)
        {
            // Unlike the other branches, this one scales the raw enum value rather than the offset
            // from its group start. Types below YaCangZhuanShi keep the 120 default.
            singlefreight = 45 + (int)GoodsSmallType* 4;
        }

        int needTime = totalFreight + singlefreight ;
        return needTime;
    }

    /// <summary>
    /// Uses the same descending lower-bound chain as GetNeedJHTime; anything below
    /// QingGanKatongDianJi maps to GoodsBigType_0.
    /// </summary>
    public GoodsBigType GoodsBigtype()
    {
        if(GoodsSmallType.OuShi <= GoodsSmallType)
        {
            return GoodsBigType.GoodsBigType_4;
        }
        else if(GoodsSmallType.GuCheQiJia <= GoodsSmallType)
        {
            return GoodsBigType.GoodsBigType_3;
        }
        else if(GoodsSmallType.HuaZhuangPinMaoBi <= GoodsSmallType)
        {
            return GoodsBigType.GoodsBigType_2;
        }
        else if(GoodsSmallType.QingGanKatongDianJi <= GoodsSmallType)
        {
            return GoodsBigType.GoodsBigType_1;
        }
        return GoodsBigType.GoodsBigType_0;
    }

    public GoodsSmallType GoodsSmallType
    {
        get { return samlltype; }
    }

    public int Level
    {
        get { return goodLvl; }
        set { goodLvl = value; }
    }

    public bool IsOpen
    {
        get { return isOpen; }
        set { isOpen = value; }
    }

    public override string GetName()
    {
        return LgManager.GetGoodsBaseInfo(GoodsSmallType).name;
    }

    public string GetIconFile()
    {
        return string.Format("goods/{0}", (int)GoodsSmallType);
    }

    public void UnLockGoods()
    {
        isOpen = true;
    }

    public bool IsCanUnLock()
    {
        // Compares levels only and does not look at IsOpen.
        int unLockLvl = GetUnLockLvl();
        int persongLvl = (int)Game.GameDataManager.PersonLvl;
        return unLockLvl <= persongLvl;
    }

    public int GetUnLockLvl()
    {
        // Within each group, strict greater-than tests run from the highest threshold down. A type
        // after KaXiSiBaoSong needs level 8, and types up to DanFanPuTao need level 1. Types below
        // YaCangZhuanShi fall through to 1.
        if (GoodsSmallType.OuShi <= GoodsSmallType)
        {
            if (GoodsSmallType.KaXiSiBaoSong < GoodsSmallType)
            {
                return 8;
            }
            else if (GoodsSmallType.WeiGenRenFan < GoodsSmallType)
            {
                return 5;
            }
            else if (GoodsSmallType.FuQiKaLuRi < GoodsSmallType)
            {
                return 4;
            }
            else if (GoodsSmallType.ShanaCaoLuoBeiJiang < GoodsSmallType)
            {
                return 3;
            }
            else if (GoodsSmallType.DanFanPuTao < GoodsSmallType)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if (GoodsSmallType.GuCheQiJia <= GoodsSmallType)
        {
            if (GoodsSmallType.LuoFengCangWoWang < GoodsSmallType)
            {
                return 10;
            }
            else if (GoodsSmallType.MuMianYuMaoJin < GoodsSmallType)
            {
                return 8;
            }
            else if (GoodsSmallType.ChiMiPiTaiFeng < GoodsSmallType)
            {
                return 6;
            }
            else if (GoodsSmallType.SiTutingFoQiang < GoodsSmallType)
            {
                return 4;
            }
            else if (GoodsSmallType.LuoMoDianTong < GoodsSmallType)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if (GoodsSmallType.HuaZhuangPinMaoBi <= GoodsSmallType)
        {
            if (GoodsSmallType.ANYiMinXinXiNai < GoodsSmallType)
            {
                return 9;
            }
            else if (GoodsSmallType.HuaWeiSiHaiDeng < GoodsSmallType)
            {
                return 8;
            }
            else if (GoodsSmallType.YerenHulianXuanFeng < GoodsSmallType)
            {
                return 7;
            }
            else if (GoodsSmallType.NvBaiGuiLiDou < GoodsSmallType)
            {
                return 4;
            }
            else if (GoodsSmallType.MoLongNanShaoCun < GoodsSmallType)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if (GoodsSmallType.QingGanKatongDianJi <= GoodsSmallType)
        {
            if (GoodsSmallType.ShuiMingDianJuN3 < GoodsSmallType)
            {
                return 10;
            }
            else if (GoodsSmallType.LuoLiDianChi < GoodsSmallType)
            {
                return 8;
            }
            else if (GoodsSmallType.AiYaFeiJingxing < GoodsSmallType)
            {
                return 5;
            }
            else if (GoodsSmallType.BaDaoZhongXiaoJiZu < GoodsSmallType)
            {
                return 3;
            }
            else if (GoodsSmallType.SuKuiTaiYangYinJing < GoodsSmallType)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if (GoodsSmallType.YaCangZhuanShi <= GoodsSmallType)
        {
            if (GoodsSmallType.YuDaoLouYuJin < GoodsSmallType)
            {
                return 10;
            }
            else if (GoodsSmallType.ZiRanQiJin < GoodsSmallType)
            {
                return 8;
            }
            else if (GoodsSmallType.SuKuiYinMianBing < GoodsSmallType)
            {
                return 6;
            }
            else if (GoodsSmallType.WuZhiA < GoodsSmallType)
            {
                return 4;
            }
            else if (GoodsSmallType.SheGouXingShou < GoodsSmallType)
            {
                return 2;
            }
            else
            {
                return 1;
            }

        }
        return 1;
    }

    public long GetUnLockCost()
    {
        int unLockLvl = GetUnLockLvl();
        int persongLvl = (int)Game.GameDataManager.PersonLvl;
        
        // An unlock level of 4 costs 1000 + 4000 = 5000 before the player-level surcharge.
        long cost = 1000 + unLockLvl * 1000;
        if(3 <= persongLvl)
        {
            // From level 3 on, 50000 is added, so a level-2 unlock costing 3000 becomes 53000.
            cost = cost + 50000;
        }
        return cost;
    }

    /// <summary>
    /// 计算可以进货的最大数量
    /// </summary>
    /// <returns>The can jin huo max number.</returns>
    public long GetCanJinHuoMaxNum(ref long shownum)
    {
        // The return value is per-second sales times (level + 1) plus the shelf's current space,
        // or 50 when no shelf exists for this big type, capped at 999999999. For example, 4 per
        // second at level 2 with 30 shelf space gives 42. Shownum is bounded separately by usable
        // warehouse space and floored at 100, so in that example it becomes 100.
        int persongLvl = (int)Game.GameDataManager.PersonLvl;
        HuoJiaInfo info = Game.GameDataManager.GetHuoJiaInfo(GoodsBigtype());
        long totalspace = Game.GameDataManager.GetCKSpace();
        long pershellnum = Game.GameDataManager.GetPesSecondSellNum();
        long wantnum = 50;
        if(info != null)
        {
            wantnum = pershellnum*(1+persongLvl) + info.GetSpace();
        }
        long usespace = Game.GameDataManager.GetCanUseCKSpace();
        shownum = Math.Min(usespace, wantnum);
        shownum = Math.Max(100, shownum);
        wantnum = Math.Min(999999999, wantnum);
        return wantnum;

    }
    /// <summary>
    /// 进货的价格和所需要的数量
    /// </summary>
    public void GetJinHuoCost(ref long cost,ref int time,ref long num)
    {
        // The order quantity is clamped to at most the maximum, then to at least 1. Because the
        // lower clamp comes second, num is 1 even when the maximum is 0.
        TempGoodsInfo info = LgManager.GetGoodsBaseInfo(GoodsSmallType);
        long min = 1;
        long shownum = 0;
        long max =  GetCanJinHuoMaxNum(ref shownum);
        num = Math.Min(num, max);
        num = Math.Max(1,num);
        // The factor comes from GlobaleData.LinearFunc given the range 1 to max, the endpoints 1
        // and 0.7, and num.
        float dis = GlobaleData.LinearFunc(min, max,1, 0.7f, num);
        long jinhuo_danjia = info.jingjia;//成本价GetSinglePrice
        // Cost is quantity times jingjia times the factor, truncated to long: 10 units at 20 with
        // a factor of 0.9 cost 180. The time does not depend on quantity.
        cost = (long)(num * jinhuo_danjia * dis);
        time = GetNeedJHTime();
    }


    public string Save()
    {
        // jh_time is written with the current culture's number format, which float.Parse in Open
        // also uses, so the two must run under matching cultures to round-trip.
        string goodsObj = string.Format("<goods type=\"{0}\" isopen=\"{1}\" goodlvl=\"{2}\" kc=\"{3}\" jhnum=\"{4}\" jhtime=\"{5}\" ></goods>",
            (int)GoodsSmallType, IsOpen ? 1 : 0, goodLvl, kc_num, jh_num,jh_time);
        return goodsObj;
    }

    public void Open(XmlElement elm)
    {
        // The type attribute is not read, so the instance keeps the type it was constructed with.
        // A non-numeric attribute makes Parse throw. A pending order is restored with its
        // remaining time and resumes on the next UpdateEvent.
        IsOpen = int.Parse(elm.GetAttribute("isopen")) == 1;
        goodLvl = int.Parse(elm.GetAttribute("goodlvl"));
        kc_num = long.Parse(elm.GetAttribute("kc"));
        jh_num = long.Parse(elm.GetAttribute("jhnum"));
        jh_time = float.Parse(elm.GetAttribute("jhtime"));
    }
}
