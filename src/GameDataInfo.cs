/*
 * Holds game economy records and the per-tick logic of two upgradable units: HuoJiaInfo, which
 * sells its stock of goods over time, and ProduceInfo, which pays money in timed cycles. The rest
 * are plain records: purchases, CarCell and ShaTanCell prices, player state, level targets and
 * text slots. Each tick, UpdateEvent(dt) on either unit moves an upgrade countdown and a sales or
 * profit timer forward. Rates, buff times, money and goods lookups all go through
 * Game.GameDataManager. HuoJiaInfo keeps its level paired with a check value from GlobaleData; if
 * the check fails on upgrade, save or load, the level falls back to 1 and SetPirate(2) is called.
 * Both units write themselves as one XML element string in Save, and Open reads the same
 * attributes back, except that ProduceInfo does not read its type.
 */
using BigInteger2;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public struct BuyCellInfo
{
    public string title;
    public int type;
    public int num;
    public int price;//单个的价格

    public BuyCellInfo(string _title,int _type,int _num,int _price)
    {
        title = _title;
        type = _type;
        num = _num;
        price = _price;
    }

}
/// <summary>
/// price is private, so callers can read it only through Price(), which scales the stored figure
/// up.
/// </summary>
public struct CarCell
{
    public string name;
    long price;
    public string des;
    public int index;
    public CarCell(int _index, string _name,long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
        index = _index;
    }

    /// <summary>
    /// Multiplies the stored price by one million, so a stored 3 becomes 3,000,000.
    /// </summary>
    public long Price()
    {
        return price * 1000000;
    }

}
/// <summary>
/// Same layout as CarCell: a private price that Price() returns scaled by one million.
/// </summary>
public struct ShaTanCell
{
    public string name;
     long price;
    public string des;
    public int index;
    public ShaTanCell(int _index, string _name, long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
        index = _index;
    }

    public long Price()
    {
        return price *1000000;
    }
}

/// <summary>
/// Tracks one stock unit for a GoodsBigType: its level, whether it is open, a single stocked
/// GoodsSmallType with a count, and the hot flag. Stock sells automatically in UpdateSellEvent, and
/// demand that stock cannot cover is passed to AutoSell.
/// </summary>
public class HuoJiaInfo : CellDataInfo
{
    GoodsBigType bigtype;

    #region  等级
    int hjLvl;
    /// <summary>
    /// Check value that goes with hjLvl. It is created by GlobaleData.GetDateKey or ChangeValue
    /// whenever the level is set, and is tested with DataIsCorrect before the level is trusted.
    /// </summary>
    int hjlvlPro;
    #endregion
    #region 是否开锁
    bool isOpen;
    #endregion

    #region 升级
    /// <summary>
    /// Seconds left on the running upgrade. Every check here treats 0.001 or more as running, so
    /// tiny float leftovers count as finished.
    /// </summary>
    float upgradetime;
    #endregion

    #region 商品销售

    /// <summary>
    /// Fraction of demand carried between ticks. Only its whole part is sold each tick, so slow
    /// demand still adds up to sales.
    /// </summary>
    float leijisellnum;
    bool isHot;//是否热销中
    /// <summary>
    /// GoodsSmallType.GoodsSmallType_count means no goods are stocked; IsHaveGoods and ResetGoods
    /// both depend on this marker.
    /// </summary>
    GoodsSmallType goodstype;
    long goodsNum;

    #endregion

  

   

    /// <summary>
    /// Starts locked at level 1 with a check value made for that level, and empty stock.
    /// </summary>
    public HuoJiaInfo(GoodsBigType type)
    {
        bigtype = type;

        IsOpen = false;
        hjLvl = 1;
        hjlvlPro = GlobaleData.GetDateKey(hjLvl, (int)bigtype);

        ResetGoods();
    }

    /// <summary>
    /// Overwrites the stocked type and count directly. It does not merge with existing stock or
    /// touch the hot flag.
    /// </summary>
    public void ShangJia(GoodsSmallType type,  long num)
    {
        
        goodstype = type;
        goodsNum = num;
    }

    /// <summary>
    /// The upgrade runs first, so a level gained this tick is already in place when this tick's
    /// sales run.
    /// </summary>
    public override void UpdateEvent(float dt) 
    {
        UpdateUpGradeEvent(dt);
        UpdateSellEvent(dt);
    }

    //升级结束处理
    void UpdateUpGradeEvent(float dt)
    {
        // A countdown only runs while an upgrade is active. Once it reaches the threshold it is
        // zeroed, so FinishUpGrade fires once per upgrade.
        if (0.001f <= upgradetime)
        {
            upgradetime = upgradetime - dt;
            if (upgradetime <= 0.001f)
            {
                upgradetime = 0;
                FinishUpGrade();
            }
        }
    }

    void FinishUpGrade()
    {
        int prelvl = Level;
        // If the stored check value does not pass for the current level, the upgrade does not
        // happen: the level drops to 1 and the method returns without making a new check value.
        if (!GlobaleData.DataIsCorrect(prelvl, ref hjlvlPro, (int)bigtype))
        {
            Game.GameDataManager.SetPirate(2);
            Level = 1;
            return;
        }
        int CurLvl = prelvl + 1;
        // The check value is regenerated for the new level before Level changes, so the pair stays
        // consistent for the next DataIsCorrect call.
        hjlvlPro = GlobaleData.ChangeValue(CurLvl, (int)bigtype);
        Level = CurLvl;
    }



    //出售
    public void SellAll()
    {
        SellGoods(goodsNum);
    }

    /// <summary>
    /// Returns how many units were actually sold: 0 if GetGoodsInfo returns null, otherwise at most
    /// the current stock. Money equals units times GetSellPrice, e.g. 7 units at 20 add 140.
    /// </summary>
    long SellGoods( long sellNum)
    {
        GoodsInfo info =  Game.GameDataManager.GetGoodsInfo(goodstype);
        if (info != null)
        {
            long realSellNum = Math.Min(goodsNum, sellNum);
            long realprice = realSellNum * info.GetSellPrice();
            



            Game.GameDataManager.AddMoney(realprice);
            goodsNum = goodsNum - realSellNum;
            if (Game.GameDataManager.IsGuaJiData)
            {
                Debug.Log(string.Format("num={0} money={1}", realSellNum, realprice));
            }
            
            // When the stock runs out, the type returns to the empty marker and the hot flag is
            // cleared.
            if (goodsNum <= 0)
            {
                ResetGoods();
            }
            return realSellNum;
        }
        return 0;
    }

    /// <summary>
    /// Runs only when autoNum is positive and both IsGuaJiData and IsAdsGuaJi are true. It then
    /// works through the goods list of this unit's big type to cover the remaining demand.
    /// </summary>
    void AutoSell(long autoNum)
    {
        if (autoNum > 0 && Game.GameDataManager.IsGuaJiData && Game.GameDataManager.IsAdsGuaJi())
        {
            List<GoodsInfo> infolist = new List<GoodsInfo>();
            Game.GameDataManager.GetGoodInfoListByType(this.bigtype, infolist);
            int count = 0;
            // count moves forward only when KCToHJ returns 0 or less. After a sale the same entry
            // is asked again, and the loop ends when demand reaches 0 or the list is used up.
            while (count < infolist.Count)
            {
                if (autoNum > 0)
                {
                    GoodsInfo info = infolist[count];
                    long dv = info.KCToHJ(this);
                    if (dv <= 0)
                    {//该货架无货物
                        ++count;
                        continue;
                    }
                    else
                    {
                        // Each sale reduces autoNum by at least 1, because dv is positive here and
                        // autoNum is positive inside this branch, so the loop always ends.
                        long sellNum = Math.Min(dv, autoNum);
                            SellGoods(sellNum);
                        autoNum = autoNum - sellNum;
                        ++Game.GameDataManager.AutoGoodsSJCount;
                        // The counter is increased by dv, the amount KCToHJ returned, not by
                        // sellNum.
                        Game.GameDataManager.AutoGoodsNum += dv;
                    }
                }
                else
                {
                    break;
                }
            }
        }

    }


    /// <summary>
    /// Works out this tick's demand from customer flow and sells it. Flow time inside the
    /// double-speed window counts twice, diamond buff time adds extra demand, and a random factor
    /// scales the total.
    /// </summary>
    void UpdateSellEvent(float dt)
    {
        long kltime = Game.GameDataManager.GetBaseKeLiuLiang();
        long klnum = Game.GameDataManager.GetkeLiuLiang();

        int accTime = Game.GameDataManager.GetDoubleJiaSuTime();
        int zsTime = Game.GameDataManager.GetZsTime();

        //20180602 增加钻石buff时间
        float linshizstime = Mathf.Min(dt, zsTime);
        linshizstime = Mathf.Max(0, linshizstime);


        float linshigjtime = Mathf.Min(dt, accTime);
        linshigjtime = Mathf.Max(0, linshigjtime);

        // Splits dt at the double-speed boundary. Example: dt 1 with accTime 5 gives resultTime 2.
        // dt 1 with accTime 0 gives resultTime 1.
        float linshiptime = dt - accTime;
        linshiptime = Mathf.Max(0, linshiptime);

        float resultTime = linshigjtime * 2 + linshiptime;

        // klnum is divided by 60 to give a per-second rate. With klnum 60, randpre 0.5 and
        // resultTime 1, demand adds 0.5 per tick, so one unit sells every second tick.
        float onespernum = (float)klnum / 60;

        float p = 0;
        if (isHot)
        {
            p = p + 0.3f;
        }
        // The random factor is centred on 0.6, or 0.9 when hot. 0.025 is then taken off per
        // PersonLvl, and the result is floored at 0; at PersonLvl 4 the factor drops by 0.1.
        float randpre = GlobaleData.NormalRand(0.6f + p, 0.1f);
        int personlvl = (int)Game.GameDataManager.PersonLvl;
        float randprelvl = personlvl * 0.025f;
        randpre = randpre - randprelvl;
        randpre = Mathf.Max(0, randpre);
        // Extra demand during the diamond buff: the buff-covered part of dt times kltime/60 times
        // 2, scaled by the same random factor.
        float mcyspeed = linshizstime * kltime/60*2 * randpre;
        leijisellnum = leijisellnum + onespernum * randpre * resultTime +mcyspeed;

        long showNum = (long) leijisellnum;
        leijisellnum = leijisellnum - showNum;
        // Range(0, 100) with ints returns 0 to 99. Rolling 88 or 99 (1% each) adds 5% or 8% of
        // showNum, and always at least 1 unit.
        int randssjs = UnityEngine.Random.Range(0, 100);
       
        if (randssjs == 88)
        {
            showNum = showNum + (long)Mathf.Max(showNum * 0.05f, 1);
        }
        else if (randssjs == 99)
        {
            showNum = showNum + (long)Mathf.Max(showNum * 0.08f, 1);
        }
        long resultSellNum = SellGoods(showNum);
        // The difference is demand that stock could not meet, and it is passed to AutoSell.
        long reducessNum = showNum - resultSellNum;
        AutoSell( reducessNum);
    }


    /// <summary>
    /// XiaJiaGoods gets this object before ResetGoods runs, so it can still see the stocked type
    /// and count.
    /// </summary>
    public void XiaJia()
    {
        if (IsHaveGoods())
        {
            Game.GameDataManager.XiaJiaGoods(this);
        }
        ResetGoods();
    }

    /// <summary>
    /// Counts as having goods only when a real type is set and the count is positive.
    /// </summary>
    public bool IsHaveGoods()
    {
        GoodsSmallType type = GoodsSmallType.GoodsSmallType_count;
        long gnum = 0;
        GetGoodsInfo(ref type, ref gnum);
        if (type == GoodsSmallType.GoodsSmallType_count ||
                        gnum <= 0)
        {
            return false;
        }
        return true;
    }

    public void GetGoodsInfo(ref GoodsSmallType type, ref long num)
    {
        type = goodstype;
        num = goodsNum;
    }

    
    public GoodsBigType HuoJiaType
    {
        get
        {
            return bigtype;
        }

    }
    public int Level
    {
        set
        {
            hjLvl = value;
        }
        get
        {
            return hjLvl;
        }
    }
    public bool IsOpen
    {
        set
        {
            isOpen = value;
        }
        get
        {
            return isOpen;
        }
    }
    public bool IsHot
    {
        // Hot can only be turned on while goods are stocked. Setting it on an empty unit stores
        // false.
        set
        {
            if (!IsHaveGoods())
            {
                isHot = false;
            }
            else
            {
                isHot = value;
            }
        }
        get
        {
            return isHot;
        }
    }
    public void ResetGoods()
    {
        goodstype = GoodsSmallType.GoodsSmallType_count;
        goodsNum = 0;
        isHot = false;
    }

    public override string GetName()
    {
        return LgManager.GetHuoJiaName(HuoJiaType);
    }

    public  string GetIconFile()
    {
        return string.Format("huojia/{0}",(int)(HuoJiaType));
    }

    /// <summary>
    /// Fixed unlock price for the five listed big types; any other type costs 8888.
    /// </summary>
    public long GetUnLockMoney()
    {
        if(HuoJiaType == GoodsBigType.GoodsBigType_0)
        {
            return 500;
        }
        else if (HuoJiaType == GoodsBigType.GoodsBigType_1)
        {
            return 1000;
        }
        else if (HuoJiaType == GoodsBigType.GoodsBigType_2)
        {
            return 2000;
        }
        else if (HuoJiaType == GoodsBigType.GoodsBigType_3)
        {
            return 3000;
        }
        else if (HuoJiaType == GoodsBigType.GoodsBigType_4)
        {
            return 4000;
        }

        return 8888;
    }

    /// <summary>
    /// Takes the unlock price through DeductMoney2 without checking the balance here. It then opens
    /// the unit at level 1 with a new check value.
    /// </summary>
    public void UnLockEvent()
    {
        long unlockMoney = GetUnLockMoney();
       
            Game.GameDataManager.DeductMoney2( unlockMoney);
            IsOpen = true;
            hjLvl = 1;
            hjlvlPro = GlobaleData.GetDateKey(hjLvl, (int)bigtype);

    }

    //升级花费
    public long GetUpGradeCostInfo(ref int time)
    {
        time = GetUpGradeCD();
        // Integer formula in Level and type. Example: Level 10 with type 2 gives 500 + 9 * (500 +
        // 1000 + 1 * 90) = 14,810.
        long Lmoney = 500 + (Level - 1) * (500 + (int)HuoJiaType * 500 + (Level- 1)/8 * 90);
        return Lmoney;
    }

    //空间
    public long GetSpace()
    {
        return GetSpacebyLvl(hjLvl);
    }

    

    /// <summary>
    /// Capacity grows in level bands, and each band has its own slope. Example with type 1: level 3
    /// gives 40 + 10 + 400 = 450, and level 6 gives 120 + 1000 + 36,000 = 37,120.
    /// </summary>
    public long GetSpacebyLvl(int lvl)
    {
        int goodsType = (int)HuoJiaType;
        long baseSpace = 40;
        
        if(lvl <= 5)
        {
            baseSpace = 40 + goodsType * 10 + (lvl - 1) * 200;
        }
        else if(lvl <= 50)
        {
            baseSpace =120 + goodsType * 1000 + lvl * 6000;
        }
        else if (lvl <= 100)
        {
            baseSpace = 120 + goodsType * 1000 + lvl * 40000;
        }
        else if (lvl <= 150)
        {
            baseSpace = 120 + goodsType * 1000 + lvl * 320000;
        }
        else if (lvl <= 250)
        {
            baseSpace = 120 + goodsType * 1000 + lvl * 3800000;
        }
        else
        {
            lvl = Mathf.Min(500, lvl);
            // Above 250 the level is capped at 500. It adds 40 to the level-250 value, plus 40,000
            // for each level past 250. Example with type 0: level 300 gives 40 + 950,000,120 +
            // 2,000,000.
            baseSpace = baseSpace + GetSpacebyLvl(250) + (lvl - 250) * 40000;
        }
       
        return baseSpace;
    }

    //升级时间
    public int GetUpGradeCD()
    {
        // Base of 60 seconds, plus 30 per level past the first and 10 per type index, capped at
        // 1200. Example: level 5 with type 2 gives 200.
        int time = 60 + (hjLvl - 1) * 30 + (int)HuoJiaType * 10;
        time = Mathf.Min(60*20, time);
        return time;
    }

    public bool IsUpgradeIng()
    {
        return 0.001f <= upgradetime;
    }


    /// <summary>
    /// Rounds up while an upgrade is running, so 0.4 seconds left shows as 1. When idle it
    /// truncates to 0.
    /// </summary>
    public int  GetUpgradeTime()
    {
        if (0.001f <= upgradetime)
        {
            return (int)Mathf.Ceil( upgradetime);
        }
        return (int)upgradetime;
    }


    /// <summary>
    /// timerate scales the CD, and the result is never less than 1 second. Example: rate 0.5 on a
    /// CD of 200 gives 100. This method starts the countdown only and takes no money.
    /// </summary>
    public void BeginUpgrade(float timerate)
    {
        int Lupgradetime = GetUpGradeCD();
        Lupgradetime = (int)(timerate * Lupgradetime);
        Lupgradetime = Mathf.Max(1, Lupgradetime);
        upgradetime = Lupgradetime;

        //升级以后要取消HOT状态
        isHot = false;
    }

    /// <summary>
    /// Checks the level first. On failure, the level is saved as 1 with check value 0, so a value
    /// that fails the check is never written.
    /// </summary>
    public string Save()
    {
        if (!GlobaleData.DataIsCorrect(hjLvl, ref hjlvlPro, (int)bigtype))
        {
            Game.GameDataManager.SetPirate(2);
            Level = 1;
            hjlvlPro = 0;
        }
        string  retstr = string.Format("<huojiainfo type=\"{0}\" isopen=\"{1}\" hjlvl=\"{2}\"" +
            " ishot=\"{3}\" goodstype=\"{4}\" goodsnum=\"{5}\" upgradetime=\"{6}\" hjlvlpro=\"{7}\"></huojiainfo>",
            (int)bigtype,
            IsOpen?1:0,
            hjLvl,
            isHot ? 1 : 0,
            (int)goodstype,
            goodsNum,
            upgradetime,
             hjlvlPro
            );
        return retstr;
    }

    /// <summary>
    /// Every attribute must be present and numeric, or Parse throws. The loaded level is checked
    /// the same way as in Save.
    /// </summary>
    public  void Open(XmlElement elm)
    {
        bigtype = (GoodsBigType)int.Parse( elm.GetAttribute("type"));
        IsOpen = int.Parse( elm.GetAttribute("isopen")) == 1;
        hjLvl = int.Parse( elm.GetAttribute("hjlvl"));
        isHot = int.Parse(elm.GetAttribute("ishot")) == 1;
        goodstype =(GoodsSmallType)int.Parse( elm.GetAttribute("goodstype"));
        goodsNum = long.Parse( elm.GetAttribute("goodsnum"));
        upgradetime = float.Parse( elm.GetAttribute("upgradetime"));
        hjlvlPro = int.Parse(elm.GetAttribute("hjlvlpro"));
        if (!GlobaleData.DataIsCorrect(hjLvl, ref hjlvlPro, (int)bigtype))
        {
            Game.GameDataManager.SetPirate(2);
            Level = 1;
        }
    }




}
/// <summary>
/// The constructor argument _jiage is stored in jingjia.
/// </summary>
public struct TempGoodsInfo
{
    public string name;
    public int jingjia;
    public int lirun;
    public int space;

    public TempGoodsInfo(string _name,int _jiage,int _lirun,int _space)
    {
        name = _name;
        jingjia = _jiage;
        lirun = _lirun;
        space = _space;
    }
}
/// <summary>
/// Mutable player state read and written elsewhere; money starts as a new BigInteger.
/// </summary>
public class PersonalInfo
{
    public string name;
    public BigInteger money = new BigInteger();
    public PersonalLvl personalLvl;
    public float doubleJaiSu;
    public int shengwang;
    public int swProtected;

    public int zhuanshi;
    public int zsProtected;
    //钻石时间
    public float zstime;
    public int zs0;
    public int zs1;
    public int zs2;

   

    //记录到投资界面了

    public float jiuhuiTime;
    public int lastTimeJiuHuisw;

    public string carinfo = modestr;
    public string shataninfo =modestr;

    //是否广告挂机
    public int  isadsgj;

    /// <summary>
    /// Twenty '0' characters. Because the field is static, it is set before any instance
    /// initializer reads it, even though it is declared below them.
    /// </summary>
    static string modestr = "00000000000000000000";

    //签到天数
    public int signinday;

    public int freead;

    //仓库空间
    public long ckSpace;

    //菁华队列
    public int jhDuiLie;

    //菁华进度
    public int jinhuipro;

    //救急次数
    public int jiujicount;

    //当前惯偷等级
    public int pirateLvl;

    /// <summary>
    /// DateTime.MinValue is the value before any exit time is recorded.
    /// </summary>
    public DateTime lastExitTime = DateTime.MinValue;

    /// <summary>
    /// Puts both strings back to the default twenty-zero text they start with.
    /// </summary>
    public void ResetZiChanInfo()
    {
        carinfo = modestr;
        shataninfo = modestr;
    }

}


public class TargetInfo : CellDataInfo
{

    public PersonalLvl level;
    /// <summary>
    /// Starts as an empty dictionary, so it can be filled without a null check.
    /// </summary>
    public Dictionary<GoodsBigType, int> produceList = new Dictionary<GoodsBigType, int>();

    
    public BigInteger needMoney;

    //仓库空间
    public int ckSPace;
    //吞噬队列
    public int yunSHuDuiLie;
    //需要声望
    public int needsw;

    //加钱种类 0为加钱 1000加一半钱 2000 为钻石加多少 3000蓝色加多少 4000 紫色加多少，5000金色加多少
    public int addMoneyBuff;

    

    public TargetInfo()
    {
      



    }

    public string GetTargetName()
    {
        // Example: a level value of 3 gives "Lv.3 " followed by LgManager's title for 3.
        string  retstr = string.Format("Lv.{0} {1}", (int)level, LgManager.GetPeoChengHao((int)level));
        return retstr;
    }
}

/// <summary>
/// A money producer of one ProduceType. It accumulates cycle time and pays once for each full
/// cycle. Payout, cycle length, upgrade cost, upgrade time and unlock price all come from per-type
/// constants passed through GlobaleData.LinearFunc.
/// </summary>
public class ProduceInfo : CellDataInfo {
    ProduceType protduceType;
    float profittime;
    float upgradetime;

    public ProduceInfo(ProduceType type)
    {
        protduceType = type;
        IsOpen = false;
        Lvl = 1;
        profittime = 0;
        upgradetime = 0;
    }

    #region 等级
    public int Lvl { set; get; }
    #endregion

    #region 开锁
    public bool IsOpen { set; get; }
    #endregion
    public override string GetName() {
        return string.Empty;
    }

    //每秒钟产出
    public long GetPerSecondsProfit()
    {
        // Per-cycle profit raised by the reputation and diamond rates, divided by a cycle length
        // of at least 1. Example: 100 with rates 0.5 and 0 and a CD of 10 gives 15.
        long oneses = GetProfitMoney_int(this.Lvl);
        float shengwangprop = Game.GameDataManager.GetSWAddProfitRate();
        float zhuanshiprop = Game.GameDataManager.GetZhuanShiBuffRate();
        oneses = (long)(oneses + oneses *(shengwangprop + zhuanshiprop));
        float time = GetProfitCD(this.Lvl);
        time = Mathf.Max(1, time);
        return (long)(oneses / time);
    }

    

    public string GetIconFile() {
        
        // Any type not listed uses the first type's icon.
        switch (protduceType)
        {
            
            case ProduceType.ProduceType_0:
                return "produce/dangao";
            case ProduceType.ProduceType_1:
                return "produce/chaoshi";
            case ProduceType.ProduceType_2:
                return "produce/fuzhuang";
            case ProduceType.ProduceType_3:
                return "produce/game";
            case ProduceType.ProduceType_4:
                return "produce/hotel";
            case ProduceType.ProduceType_5:
                return "produce/yiyuan";
            case ProduceType.ProduceType_6:
                return "produce/xuexiao";
            case ProduceType.ProduceType_7:
                return "produce/paoche";
            case ProduceType.ProduceType_8:
                return "produce/meikuang";
            case ProduceType.ProduceType_9:
                return "produce/shiyou";
            default:
                return "produce/dangao";
           
        }
    }

    public ProduceType GetProduceType()
    {
        return protduceType;
    }

    /// <summary>
    /// Same timing rule as HuoJiaInfo.BeginUpgrade: a scaled CD of at least 1 second. The level
    /// rises later, in UpdateUpgradeTime.
    /// </summary>
    public void BeginUpgrade(float timerate)
    {
        int Lupgradetime = GetUpGradeCD() ;
        Lupgradetime = (int)(timerate * Lupgradetime);
        Lupgradetime = Mathf.Max(1, Lupgradetime);
        upgradetime = Lupgradetime;
    }

    public float GetUpgradeTime()
    {
        return upgradetime;
    }

    public bool IsUpgradeFinish() {
        // Uses 0.01 as its cutoff, while UpdateUpgradeTime uses 0.001.
        return upgradetime < 0.01f;
    }
    
    //计算产品计时
    public void UpdateProfitTime(float dt) {
        // Time inside the double-speed window counts twice. Example: dt 1 with 3 seconds of double
        // speed left adds 2.
        int timezs = Game.GameDataManager.GetDoubleJiaSuTime();
        int speed = 1;
        if (0 < timezs)
        {
            speed = 2;
        }

        
        float linshigjtime = Mathf.Min(dt, timezs);
        linshigjtime = Mathf.Max(0, linshigjtime);

        float linshiptime = dt - timezs;
        linshiptime = Mathf.Max(0, linshiptime);

        profittime = profittime + linshigjtime * speed + linshiptime;   

        int mycd = GetProfitCD();

        // The CD is never below c0/3, which is at least 3 for the listed types, so this division
        // is safe. Example: CD 10 with profittime 25 pays 2 cycles and keeps 5.
        int pecry = (int)(profittime/mycd);
        if(0 < pecry)
        {
            ProfitEvent( pecry);
            profittime = profittime - pecry * mycd;
        }
    }
    //升级计时
    public void UpdateUpgradeTime(float dt) {
        // Idle when below 0.001. Once the countdown reaches 0 it is zeroed, so Lvl goes up by
        // exactly one per upgrade.
        if (upgradetime < 0.001f)
        {
            return;
        }

        upgradetime -= dt;
        if (upgradetime <= 0)
        {
            upgradetime = 0;
            this.Lvl++;
        }
    }

    public float GetProfitTime()
    {
        return profittime;
    }

    void ProfitEvent(int n)
    {
        if (0 < n)
        {
            long money = GetProfitMoney_int(Lvl);
            float swpropt = Game.GameDataManager.GetSWAddProfitRate();
            long swMoney = (long)(money * swpropt);

            // The reputation rate is a float fraction of money, while the diamond rate is an int
            // multiple. Rate 2 adds two times the base money.
            int zspropt = Game.GameDataManager.GetZhuanShiBuffRate();
            long zsMoney = money * zspropt;

            long resultmoney = money + swMoney + zsMoney;
            if (Game.GameDataManager.IsGuaJiData && !Game.GameDataManager.IsAdsGuaJi())
            {
                // In this mode the factor is 0 / 100, so the payout is multiplied by zero.
                int probability = 0;
                float probabilityfloat1 = probability / 100f;

                resultmoney = (long)(resultmoney* probabilityfloat1);
            }

            // The multiplication by n cycles is done on the BigInteger value.
            BigInteger mym = resultmoney;
            mym *= n;
            Game.GameDataManager.AddMoney(mym);
        }
    }

    /// <summary>
    /// Profit runs before the upgrade, so cycles this tick are paid at the old level.
    /// </summary>
    public override void UpdateEvent(float dt)  {
        UpdateProfitTime(dt);
        UpdateUpgradeTime(dt);
    }

    //升级花费
    public BigInteger GetUpGradeCostInfo(ref int time)
    {
        time = GetUpGradeCD();

        BigInteger Lmoney = GetUpGradeMoney();

        return Lmoney;
    }

    public long GetProfitMoney_int(int templvl)
    {

        long mylow = 0;
        long myhigh = 0;

        switch (protduceType)
        {
            case ProduceType.ProduceType_0:
                mylow = 5;
                myhigh = 20;
                break;
            case ProduceType.ProduceType_1:
                mylow = 15;
                myhigh = 35;
                break;
            case ProduceType.ProduceType_2:
                mylow = 50;
                myhigh = 100;
                break;
            case ProduceType.ProduceType_3:
                mylow = 100;
                myhigh = 700;
                break;
            case ProduceType.ProduceType_4:
                mylow = 375;
                myhigh = 900;
                break;
            case ProduceType.ProduceType_5:
                mylow = 500;
                myhigh = 1000;
                break;
            case ProduceType.ProduceType_6:
                mylow = 500;
                myhigh = 1200;
                break;
            case ProduceType.ProduceType_7:
                mylow = 600;
                myhigh = 1500;
                break;
            case ProduceType.ProduceType_8:
                mylow = 810;
                myhigh = 2000;
                break;
            case ProduceType.ProduceType_9:
                mylow = 1555;
                myhigh = 2800;
                break;
        }
        // The band multiplier on myhigh is chosen from the current Lvl, not from templvl. Levels
        // 200 and below keep the base myhigh.
        if (200 < this.Lvl && this.Lvl < 240)
        {
            myhigh *= 8;
        }
        else if (240 <= this.Lvl && this.Lvl < 260)
        {
            myhigh *= 14;
        }
        else if (260 <= this.Lvl && this.Lvl < 270)
        {
            myhigh *= 20;
        }
        else if (270 <= this.Lvl && this.Lvl < 280)
        {
            myhigh *= 28;
        }
        else if (280 <= this.Lvl && this.Lvl < 300)
        {
            myhigh *= 40;
        }
        else if (300 <= this.Lvl && this.Lvl < 400)
        {
            myhigh *= 50;
        }
        else if (400 <= this.Lvl && this.Lvl < 500)
        {
            myhigh *= 60;
        }
        else if (500 <= this.Lvl)
        {
            myhigh *= 70;
        }
    
        long k0 = mylow + myhigh;

        // The level passed to LinearFunc is capped at 800, together with the anchor values mylow
        // and mylow + myhigh.
        templvl = Mathf.Min(800, templvl);
        long val = (long)GlobaleData.LinearFunc(1, 2, mylow, k0, templvl);
        return val;
    }

    public long GetProfitMoney()
    {

        long val = GetProfitMoney_int(Lvl);
        return val;
    }

    public int GetProfitCD(int templvl)
    {
        int c0 = 20;
        int c1 = 1;
        switch (protduceType)
        {
            case ProduceType.ProduceType_0:
                c0 = 10;
                c1 = 1;
                break;
            case ProduceType.ProduceType_1:
                c0 = 14;
                c1 = 1;
                break;
            case ProduceType.ProduceType_2:
                c0 = 18;
                c1 = 1;
                break;
            case ProduceType.ProduceType_3:
                c0 = 22;
                c1 = 1;
                break;
            case ProduceType.ProduceType_4:
                c0 = 26;
                c1 = 1;
                break;
            case ProduceType.ProduceType_5:
                c0 = 30;
                c1 = 1;
                break;
            case ProduceType.ProduceType_6:
                c0 = 34;
                c1 = 1;
                break;
            case ProduceType.ProduceType_7:
                c0 = 38;
                c1 = 1;
                break;
            case ProduceType.ProduceType_8:
                c0 = 40;
                c1 = 1;
                break;
            case ProduceType.ProduceType_9:
                c0 = 46;
                c1 = 1;
                break;
        }
        // Levels up to 4 use the level as it is. Higher levels use 4 + level / 13; for example,
        // level 30 uses 6. The result is floored at c0 / 3.
        int val = 1;
        int k1 = c0 - c1;

        int k2 = c0 / 3;
        //等级小于5
        if(templvl <= 4)
        {
            val = (int)GlobaleData.LinearFunc(1, 2, c0, k1, templvl);
        }
        else
        {
            int last = 4 + templvl / 13;
            val = (int)GlobaleData.LinearFunc(1, 2, c0, k1, last);
        }
        
        val = Mathf.Max(k2, val);
        
        return val;
    }

    public int GetProfitCD()
    {
        return GetProfitCD(this.Lvl);
    }

    public BigInteger GetUpGradeMoney()
    {
        // Cost weights grow in steps with the level. Level 9 gives 4 and 4, level 12 gives 5 and
        // 5. The sum of the two weighted profits is scaled by 0.76 and truncated.
        long jd = Lvl / 3 + 1;
        long jd2 = Lvl / 4 + 2;
        if (Lvl > 10)
        {
            jd = Lvl / 4 + 2;
            jd2 = Lvl / 5 + 3;
        }
        long one = GetProfitMoney_int(Lvl) * jd;
        long two = GetProfitMoney_int(Lvl + 1) * jd2;

        long yujia = (long)((one + two) * 0.76f);
        BigInteger money = new BigInteger(yujia);
        return money;
    }

    public int GetUpGradeCD()
    {
        int below = GetProfitCD(1);
        int abov = GetProfitCD(2);
        // v1 is the change in cycle length between levels 1 and 2, at least 2. Every level band
        // replaces the default values of in0 and in400.
        int v1 = Mathf.Abs(abov - below);
        v1 = Mathf.Max(v1, 2);
        int in0 = below + 35;
        int in400 = in0 + 50 * v1;
        if (this.Lvl <= 5)
        {
            in0 = below + 5;
            in400 = in0 + 3 * v1;
        }
        else if (this.Lvl <= 20)
        {
            in0 = below + 10;
            in400 = in0 + 4 * v1;
        }
        else if(this.Lvl <= 50)
        {
            in0 = below + 15;
            in400 = in0 + 5 * v1;
        }
        else if (this.Lvl <= 100)
        {
            in0 = below + 20;
            in400 = in0 + 9 * v1;
        }
        else if (this.Lvl <= 200)
        {
            in0 = below + 26;
            in400 = in0 + 14 * v1;
        }
        else
        {
            in0 = below + 32;
            in400 = in0 + 18 * v1;
        }



        // Levels above 200 use the level-200 value, so upgrade time stops growing there.
        int templvl = Mathf.Min(200, this.Lvl);
        int c0 = (int)GlobaleData.LinearFunc(1, 2, in0, in400, templvl);
        return c0;
    }

    public BigInteger GetUnLockMoney()
    {
        // Level-2 profit times a per-type factor; types not listed use 10.
        long onemoney = GetProfitMoney_int(2);
        int jd = 10;
        switch (protduceType)
        {

            case ProduceType.ProduceType_0:
                jd = 50;
                break;
            case ProduceType.ProduceType_1:
                jd = 80;
                break;
            case ProduceType.ProduceType_2:
                jd = 90;
                break;
            case ProduceType.ProduceType_3:
                jd = 120;
                break;
            case ProduceType.ProduceType_4:
                jd = 212;
                break;
            case ProduceType.ProduceType_5:
                jd = 412;
                break;
            case ProduceType.ProduceType_6:
                jd = 872;
                break;
            case ProduceType.ProduceType_7:
                jd = 1901;
                break;
            case ProduceType.ProduceType_8:
                jd = 3777;
                break;
            case ProduceType.ProduceType_9:
                jd =5555;
                break;
        }
        BigInteger val = new BigInteger(onemoney * jd);
        return val;
    }

    /// <summary>
    /// Takes the unlock price through DeductMoney2 and opens the producer, without checking the
    /// balance here.
    /// </summary>
    public void UnLockEvent()
    {
        BigInteger ulmoney = GetUnLockMoney();
        
        Game.GameDataManager.DeductMoney2( ulmoney);
        IsOpen = true;
    }


    public string Save()
    {
        string retstr = string.Format("<produce type=\"{0}\" isopen=\"{1}\" pt=\"{2}\" ut=\"{3}\" lvl=\"{4}\"></produce>",
            (int)GetProduceType(),
            IsOpen?1:0,
            profittime,
            upgradetime,
            Lvl
            );
        return retstr;
    }

    /// <summary>
    /// The type attribute is not read; protduceType stays as it was passed to the constructor. The
    /// other attributes must be present and numeric.
    /// </summary>
    public void Open(XmlElement elm)
    {
        IsOpen = int.Parse(elm.GetAttribute("isopen")) == 1;
        profittime = float.Parse(elm.GetAttribute("pt"));
        upgradetime = float.Parse(elm.GetAttribute("ut"));
        Lvl = int.Parse(elm.GetAttribute("lvl"));
    }
   
}

/// <summary>
/// Four text slots on the CellDataInfo base, each starting as string.Empty rather than null.
/// </summary>
public class StringInfo : CellDataInfo
{
    public string str1 = string.Empty;
    public string str2 = string.Empty;
    public string str3 = string.Empty;
    public string str4 = string.Empty;
}
