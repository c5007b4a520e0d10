/*
 * Holds the player's saved state: a PersonalInfo record plus lists of goods, shelves and per-level
 * upgrade targets, together with a game-event manager and an achievement manager. Other game code
 * reads and changes money, reputation, premium currency, storage and timed boosts through its
 * methods. UpdateEvent advances goods, shelves, timers and achievements by a time step and tries
 * one level-up per call. Reputation, premium currency and import-queue size each carry a companion
 * protected value; GlobaleData.DataIsCorrect checks it, each change re-derives it, and a failed
 * check raises pirateLvl. SaveFile writes XML with an MD5 tail, DES-encrypts it and reorders the
 * characters; OpenFile reverses this, rejects a hash mismatch, rebuilds the lists and simulates
 * the offline span.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using BigInteger2;

public class GameDataManager : MonoBehaviour,IGameManager
{
    /// <summary>
    /// Counter behind GeneralJobNum; SaveFileHeader does not write it, so numbering restarts at 1
    /// on each run.
    /// </summary>
    private int peoplejobNum = 0;
    /// <summary>
    /// Entry i holds the requirements for rising from level i to i+1 (entry 0 is tagged
    /// PersonalLvl_1). It is empty until InitTargetInfoList runs, and the level-based lookups index
    /// it directly.
    /// </summary>
    private List<TargetInfo> targetInfoList=new List<TargetInfo>();
    /// <summary>
    /// Built in GoodsSmallType order starting at 0, so list index equals (int)type;
    /// OpenGoodsInfoList depends on that when it writes saved entries by index.
    /// </summary>
    private List<GoodsInfo> goodsInfoList = new List<GoodsInfo>();
    /// <summary>
    /// Built in GoodsBigType order starting at 0, so list index equals (int)type; OpenHuoJiInfoList
    /// writes saved shelves by that index.
    /// </summary>
    private List<HuoJiaInfo> huoJiaInfoList = new List<HuoJiaInfo>();
    /// <summary>
    /// The single record that most getters and setters read and write, and that SaveFileHeader
    /// serializes as attributes.
    /// </summary>
    private PersonalInfo persioninfo = new PersonalInfo();
    private GameEventManager gameEventM = new GameEventManager();
    private ChengJiuManager chengjiuM = new ChengJiuManager();
    public GameDataManager()
    {

    }
    public void InitInfo()
    {
    }
    public int GeneralJobNum()
    {
        // Pre-increment, so the first call returns 1 and each later call returns one more.
        peoplejobNum++;
        return peoplejobNum;
    }
    public GameEventManager GameEventM
    {
        get { return gameEventM; }
    }
    public ChengJiuManager ChengJiuM
    {
        get { return chengjiuM; }
    }
    /////////////限制功能//////////////
    public bool IsCanSignIn()
    {
        // Day number is the count of whole days since DateTime.MinValue, taken from network time.
        // Sign-in is therefore tied to the calendar date, not to 24 hours since the last sign-in:
        // two calls on the same date give the same number.
        int day = (int)(Game.Instance.NetWorkTime.GetCurrentTime().Date.Ticks / TimeSpan.TicksPerDay);
        if (day == persioninfo.signinday)
        {
            //今天签到过了
            return false;
        }
        return true;
        
    }
    /// <summary>
    /// 获取签到情况
    /// </summary>
    /// <returns></returns>
    public int GetSignIn()
    {
        return persioninfo.signinday;
    }
    /// <summary>
    /// 是否显示小时等情况
    /// </summary>
    /// <returns></returns>
    public bool IsShowFreeADs()
    {
        return true;
    }
    /// <summary>
    /// 获取小时等情况
    /// </summary>
    /// <returns></returns>
    public int GetFreeADs()
    {
        return 99;
    }
    public void ReducefreeAds()
    {
    }
    public void AddFreeADs(int v)
    {
        persioninfo.freead += v;
		// A negative v can lower the counter, but the clamp keeps it at 0 or above.
		persioninfo.freead = Math.Max(persioninfo.freead, 0);
    }
    public void SetSignInDay(bool b)
    {
        if (b)
        {
            // Uses the same day-number formula as IsCanSignIn; the two must match, or IsCanSignIn
            // would never see today as already signed.
            int day = (int)(Game.Instance.NetWorkTime.GetCurrentTime().Date.Ticks / TimeSpan.TicksPerDay);
            persioninfo.signinday = day;
        }
        else
        {
            // 0 clears the sign-in. No current date maps to day 0, so IsCanSignIn returns true
            // again.
            persioninfo.signinday = 0;
        }
        
    }
    public BigInteger OffLineProfit
    {
        get;
        set;
    }
    public int OffLineTime
    {
        get;
        set;
    }
    public bool IsAdsGuaJi_Temp
    {
        get;
        set;
    }
    public string PersonalName
    {
        get { return persioninfo.name; }
        set { persioninfo.name = value; }
    }
    /// <summary>
    /// 带爷字
    /// </summary>
    /// <returns></returns>
    public string GetPersonalName2()
    {
        // Appends localized string 51 to the stored name; the stored name itself is unchanged.
        string s = PersonalName + LgManager.GetLgById(51);
        return s;
    }
    public void EditPersonName(string newname)
    {
        PersonalName = newname;
    }
    /// <summary>
    /// 名誉值
    /// </summary>
    public int PersonShengWang
    {
        get { return persioninfo.shengwang; }
        private set { persioninfo.shengwang = value; }
    }
    /// <summary>
    /// 获取基础流量值
    /// </summary>
    /// <returns></returns>
    public long GetBaseKeLiuLiang()
    {
        int pLvl = (int)PersonLvl;
        // Base values per level. The index is clamped into the table, so levels past its end reuse
        // the last entry. Dividing by 17 gives, for example, 850/17 = 50 at level 0 and 1700/17 =
        // 100 at level 1.
        int[] arr = { 850, 1700, 6800, 13600, 22100, 35700, 56100, 76500, 96900, 115600, 134300, 153000,204000,272000 };
        pLvl = Math.Max(0, pLvl);
        pLvl = Math.Min(pLvl, arr.Length-1);
        float num = arr[pLvl]  / 17;
        return (long)num;
    }
    /// <summary>
    /// 获取客流量值
    /// </summary>
    /// <returns></returns>
    public long GetkeLiuLiang(bool isHaveLins = true)
    {
        float zstime = GetZsTime();
        float basevalue = GetBaseKeLiuLiang();
        float linsValue = 0f, zsValue = 0f, jhValue = 0;
        // The flat +2 (that is +200%) applies only while zstime is still running and the caller
        // passes isHaveLins true.
        if (isHaveLins&&0f<zstime)
        {
            linsValue = 2f;
        }

        jhValue = GetZhuanShiBuffRate();
        float ad = GetSWAddProfitRate();
        // The bonuses add together rather than multiply: at level 0 with zstime running and no
        // premium states bought, the result is 50 * (1 + 2 + 0 + ad), where ad is the reputation
        // rate.
        float theVlaue = basevalue * (1 + linsValue +jhValue+ad) ;
        return (long)theVlaue;
    }
    /// <summary>
    /// 获取金钱数
    /// </summary>
    public string GetPersionMoneyStr()
    {
        return GlobaleData.MoneySplit(persioninfo.money.ToString());
    }
    public BigInteger GetPersionMoney()
    {
        return persioninfo.money;
    }
    /// <summary>
    /// 获取双倍加速时间
    /// </summary>
    /// <returns></returns>
    public int GetDoubleJiaSuTime()
    {
        float v = persioninfo.doubleJaiSu;

        return (int)v;
    }
    private void UpdateDoubleJiaSuTime(float dt)
    {
        // A timer below the threshold counts as stopped, so nothing is subtracted from it.
        if (persioninfo.doubleJaiSu < 0.001f)
        {
            return;
        }
        persioninfo.doubleJaiSu -= dt;
        persioninfo.doubleJaiSu = Mathf.Max(persioninfo.doubleJaiSu, 0);
    }
    /// <summary>
    /// 获取上次酒会获得的声望值
    /// </summary>
    /// <returns></returns>
    public int GetLastTimeJiuSW()
    {
        return persioninfo.lastTimeJiuHuisw;
    }
    /// <summary>
    /// 上次酒会获得的声望值
    /// </summary>
    public void SetLastTimeJiuSW(int v)
    {
        persioninfo.lastTimeJiuHuisw = v;
    }
    /// <summary>
    /// 获取酒会剩余时间
    /// </summary>
    /// <returns></returns>
    public int GetJiuHuiTime()
    {
        float v = persioninfo.jiuhuiTime;
        return (int)v;
    }
    private void UpdateJiuHuiTime(float dt)
    {
        if (persioninfo.jiuhuiTime < 0.001f)
        {
            return;
        }
        // The clamp stops the timer at 0 when dt is larger than the time left; this matters for
        // the single large step used for offline time.
        persioninfo.jiuhuiTime -= dt;
        persioninfo.jiuhuiTime = Mathf.Max(persioninfo.jiuhuiTime, 0);
        // Settlement happens on the tick that brings the timer down to the threshold. After that,
        // the early return above skips further ticks, so the reward is paid once per party.
        if (persioninfo.jiuhuiTime <= 0.001f)
        {
            //结算声望
            int addsw = GetJiuHuiAddSw();
            SetLastTimeJiuSW(addsw);
            AddShengWang(addsw);
        }
        
    }
    /// <summary>
    /// 获取酒会可以获得的声望
    /// </summary>
    /// <returns></returns>
    public int GetJiuHuiAddSw()
    {
        int level = (int)PersonLvl;
        int num = targetInfoList.Count;
        // Clamped so that level indexes an existing target. At level 0 there is no previous entry,
        // and sw1 stays 0.
        level = Mathf.Min(num - 1, level);

        int sw1 = 0;
        if (0 < level)
        {
            TargetInfo targlvl1 = targetInfoList[level - 1];
            sw1 = targlvl1.needsw;
        }
        TargetInfo targlvl2 = targetInfoList[level];
        int sw2 = targlvl2.needsw;
        // The reward is a share of the reputation gap between this target and the previous one. At
        // level 2 the gap is 300 - 50 = 250; it is scaled by the LinearFunc rate with endpoints
        // 0.24 and 0.05 over 0..num, truncated, and raised to at least 10.
        float sub = sw2 - sw1;
        float rate = GlobaleData.LinearFunc(0, num, 0.24f, 0.05f, level);
        int addsw = (int)(sub * rate);
        addsw = Mathf.Max(10, addsw);
        return addsw;
    }
    /// <summary>
    /// 举办一次酒会所需时间
    /// </summary>
    /// <returns></returns>
    public int GetJiuHuiNeedTime()
    {
        int nowLevel = (int)PersonLvl;
        // One hour times (0.1 per level + 0.2): level 0 gives 720 s and level 5 gives 2520 s.
        float time = 3600 * (nowLevel * 0.1f + 0.2f);
        
        return (int)time;
    }

    /// <summary>
    /// 获取举办酒会的花费
    /// </summary>
    /// <returns></returns>
    public BigInteger GetJiuHuiCost()
    {
        int nowLevel = (int)PersonLvl;
        int num = targetInfoList.Count;
        nowLevel = Mathf.Min(num - 1, nowLevel);

        // The divisor grows with level: 16 at level 0, 19 at level 1.
        int costrate = 16 + nowLevel * 3;
        // Integer division, then /100*100 rounds down to a multiple of 100. At level 0, 20000/16 =
        // 1250 becomes 1200; any result at or below 1000 is raised to 1000.
        BigInteger cost = targetInfoList[nowLevel].needMoney / costrate/100*100;
        if (cost <= 1000)
        {
            cost = 1000;
        }
        return cost;
    }
    /// <summary>
    /// 获取声望对收入贡献的比例
    /// </summary>
    /// <returns></returns>
    public float GetSWAddProfitRate()
    {
        return GetSWAddProfitRate(PersonShengWang);
    }
    /// <summary>
    /// 获取声望对收入贡献的比例
    /// </summary>
    /// <returns></returns>
    public float GetSWAddProfitRate(int sw)
    {
        int swlimit = GlobaleData.GetSWLimit();

        // Control points that pair a reputation value with a rate value.
        // GlobaleData.GetResultByFunc turns them into the rate for sw; the points are rebuilt on
        // every call.
        List<Vector2> points = new List<Vector2>();
        points.Add(new Vector2(0,0));
        points.Add(new Vector2(100, 1));
        points.Add(new Vector2(1000, 18));
        points.Add(new Vector2(10000, 250));
        points.Add(new Vector2(15000, 500));
        points.Add(new Vector2(20000, 770));
        points.Add(new Vector2(25000, 850));
        points.Add(new Vector2(30000, 950));
        points.Add(new Vector2(40000, 1000));
        points.Add(new Vector2(60000, 1314));
        points.Add(new Vector2(600000, 1999));
        float v=GlobaleData.GetResultByFunc(points, sw);

        return v;
    }

    /// <summary>
    /// 开始酒会(rate时间系数)
    /// </summary>
    public void BeginJiuHuiEvent(float rate)
    {
        //举办一次酒会
        int time = GetJiuHuiNeedTime();
        // Scales the base duration and truncates it. At level 0, a rate of 0.5 gives 360 s. The
        // assignment replaces any party time still running; it does not add to it.
        time = (int) (time * rate);
        persioninfo.jiuhuiTime = time;
    }
    /// <summary>
    /// 执行加倍加速一小时事件
    /// </summary>
    public void DoubleJiaSuTimeEvent()
    {
        int addodbtime = 1 * 3600;
        AddDoubleJiaSuTimeEvent(addodbtime);

    }
    public void LimitJiaSuTime()
    {
        int onedaylimit = 5;
        int hour = 3600;
        // Caps the stored double-speed time at 5 hours, which is 18000 s.
        persioninfo.doubleJaiSu = Mathf.Min(onedaylimit * hour, persioninfo.doubleJaiSu);
    }
    /// <summary>
    /// Time单位秒
    /// </summary>
    public void AddDoubleJiaSuTimeEvent(int time)
    {
        // Anything added past the cap is discarded: 4.5 h stored plus 1 h leaves 5 h.
        persioninfo.doubleJaiSu += time;
        LimitJiaSuTime();

    }
    /// <summary>
    /// 或得专视buff加成倍率，1代表100%，2代表200%
    /// </summary>
    /// <returns></returns>
    public int GetZhuanShiBuffRate()
    {
        // Each bought state (0, 1, 2) adds the value at buff index 3, 4 or 5, which is 3, 8 or 20.
        // All three together give 31.
        int zs0 = GetZhunshiState(0);
        int zs1 = GetZhunshiState(1);
        int zs2 = GetZhunshiState(2);
        int v = 0;
        if (0 < zs0)
        {
            v += GetZhuanShiBuff(3);
        }
        if (0 < zs1)
        {
            v += GetZhuanShiBuff(4);
        }
        if (0 < zs2)
        {
            v += GetZhuanShiBuff(5);
        }
        return v;
    }
    public int GetZhuanShiCost(int index)
    {
        // index must be 0..5; any other value throws IndexOutOfRangeException.
        int[] zscost = new int[] { 10, 40, 70, 300, 500, 1000 };
        int cost = zscost[index];
        return cost;
    }
    public int GetZhuanShiBuff(int index)
    {
        // Indices 0..2 are hour counts used by AddZSTime; indices 3..5 are the rate values used by
        // GetZhuanShiBuffRate.
        int[] zsBuff = new int[] { 1, 6, 15, 3, 8, 20 };
        return zsBuff[index];
    }
    public void AddZSTime(int index)
    {
        // Index 0 adds 3600 s, index 1 adds 6 h and index 2 adds 15 h. The time adds to whatever
        // remains, with no cap here.
        int addtime = GetZhuanShiBuff(index) * 3600;
        persioninfo.zstime += addtime;
    }
    public int GetZhunshiState(int index)
    {
        if (0 == index)
        {
            return persioninfo.zs0;
        }
        if (1 == index)
        {
            return persioninfo.zs1;
        }
        if (2 == index)
        {
            return persioninfo.zs2;
        }
        // Any index other than 0..2 reports 0, meaning not bought.
        return 0;
    }
    public int GetZsTime()
    {
        return (int)persioninfo.zstime;
    }
    public void UpdateZsTime(float dt)
    {
        if (0.001f < persioninfo.zstime)
        {
            persioninfo.zstime -= dt;
            persioninfo.zstime = Mathf.Max(0, persioninfo.zstime);
        }

    }
    public bool IsAdsGuaJi()
    {
        return persioninfo.isadsgj == 1;
    }
    public void SetIsAdsGuaJi(bool b)
    {
        persioninfo.isadsgj = b ? 1 : 0;
        Debug.Log("set gj state " + b);
    }
    public void SetZhunshiState(int index)
    {
        // Only sets a state to 1. Nothing in this class sets it back to 0 except loading a save
        // that holds 0.
        if (0 == index)
        {
            persioninfo.zs0 = 1;
        }
        if (1 == index)
        {
            persioninfo.zs1 = 1;
        }
        if (2 == index)
        {
            persioninfo.zs2 = 1;
        }
    }
    /// <summary>
    /// 带色彩标识的key
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetKey(int index)
    {
        return ChengJiuM.GetKeyStr(index);
    }
    public long GetAddCKSpaceCost(ref long addv)
    {
        long minNum = GlobaleData.GetAddCKMinValue();
        long maxNum = GlobaleData.GetAddCKMaxValue();
        // Raises the upper bound to at least 500 before clamping.
        maxNum = Math.Max(500, maxNum);
        addv = Math.Max(addv, minNum);
        // addv is clamped into [min, max] and written back through ref, so the caller sees the
        // amount that was actually priced.
        addv = Math.Min(addv, maxNum);
        long kak = GetCKSpace();
        long perbaseCost = 20;
        float linerRate = GlobaleData.LinearFunc(1, maxNum, 1.0f, 0.8f, addv);
        int rank = (int)PersonLvl;
        // Cost is the scaled amount times 20 plus the square of the level times 1000. With a rate
        // of 1.0, addv 100 and level 2: 100*20 + 2*2*1000 = 6000.
        long cost = (long)(linerRate * addv) * perbaseCost + rank * rank * 1000;
        return cost;

    }
    /// <summary>
    /// 实际使用的仓储空间
    /// </summary>
    /// <returns></returns>
    public long GetCurUseCKSpace()
    {
        long v = 0;

        // Only open goods count toward used storage.
        for (int i = 0; i < goodsInfoList.Count; i++)
        {
            GoodsInfo info = goodsInfoList[i];
            if (info.IsOpen)
            {
                v += info.GetSpace();
            }
        }
        return v;
    }
    /// <summary>
    /// 进货需求总量
    /// </summary>
    /// <returns></returns>
    public long GetCurJInHuoSpace()
    {
        long v = 0;

        for (int i = 0; i < goodsInfoList.Count; i++)
        {
            GoodsInfo info = goodsInfoList[i];
            if (info.IsOpen)
            {
                // Adds the space that goods still being imported will need, so incoming stock
                // reserves room before it arrives.
                v += info.GetJinHuoSpace();
            }
        }
        return v;
    }
    public long GetCKSpace()
    {
        return persioninfo.ckSpace;
    }
    /// <summary>
    /// 道行
    /// </summary>
    /// <returns></returns>
    public int PirateLvl()
    {
        return persioninfo.pirateLvl;
    }
    public void SetPirate(int v)
    {
        // The level only rises. Raising it before SaveGame matters: SaveFileHeader may call
        // SetPirate again during the save, and because the level is already raised that inner call
        // does not save a second time.
        if (persioninfo.pirateLvl < v)
        {
            persioninfo.pirateLvl = v;
            SaveGame();
        }
    }
    public int GetJHDuiLieCost()
    {
        int zu = GetCurJHDuiLie();
        // Price by the number of active imports: up to 3 costs 5, 4–5 costs 8, 6–8 costs 15, 9–10
        // costs 20, and more than 10 costs 25.
        int cost = 5;
        if (zu <= 3)
        {
            cost = 5;
        }
        else if (zu <= 5)
        {
            cost = 8;
        }
        else if (zu <= 8)
        {
            cost = 15;
        }
        else if (zu <= 10)
        {
            cost = 20;
        }
        else
        {
            cost = 25;
        }
        
        return cost;
    }
    /// <summary>
    /// 获取当前进货中的组数
    /// </summary>
    /// <returns></returns>
    public int GetCurJHDuiLie()
    {

        int num = 0;

        for (int i = 0; i < goodsInfoList.Count; i++)
        {
            GoodsInfo info = goodsInfoList[i];
            // Counts open goods that are currently importing; compare the result with
            // GetJHDuiLieMax for the queue capacity.
            if (info.IsOpen&&info.IsJhIng())
            {
                num++;
            }
        }
        return num;

    }
    public long GetJHDuiLieMax()
    {

        return persioninfo.jhDuiLie;
    }

    public long GetCanUseCKSpace()
    {
        long totalKc = GetCKSpace();
        long curhaveKc = GetCurUseCKSpace();
        long jinhuiv = GetCurJInHuoSpace();

        // Free space is total minus stocked minus incoming, floored at 0. For example, 800 - 300 -
        // 200 = 300.
        long leftkc = totalKc - curhaveKc - jinhuiv;
        leftkc = Math.Max(leftkc, 0);
        return leftkc;
    }
    public void AddCKCpace(long v)
    {
        persioninfo.ckSpace += v;
    }
    public int GetZhunshiNum()
    {
        return persioninfo.zhuanshi;
    }
    public void AddZhunShi(int v)
    {
		// The stored total is checked against its companion value before it is changed. On
		// failure, the level is raised and the total is wiped instead of added to.
		bool b = GlobaleData.DataIsCorrect(persioninfo.zhuanshi, ref persioninfo.zsProtected, 0);
		if (false == b)
		{
			SetPirate(2);
			persioninfo.zhuanshi = 0;
		}
		else
		{
			int newv = persioninfo.zhuanshi + v;
			// The companion value is re-derived from the new total with ChangeValue before the
			// total is stored; later DataIsCorrect checks compare against it.
			persioninfo.zsProtected = GlobaleData.ChangeValue(newv, 0);
			persioninfo.zhuanshi = newv;
		}
        
        
    }
    public void AddShengWang(int value)
    {
		// Same check-then-update pattern as AddZhunShi, applied to reputation.
		bool b = GlobaleData.DataIsCorrect(PersonShengWang, ref persioninfo.swProtected, 0);
		if (false == b)
		{
			SetPirate(2);
			PersonShengWang = 0;
		}
		else
		{
			int newv = PersonShengWang + value;
			persioninfo.swProtected = GlobaleData.ChangeValue(newv, 0);
			PersonShengWang = newv;
		}

        // Refreshes the displayed info on both branches.
        Game.Instance.UpdatePersonShowInfo();
    }
    public void AddJHDuiLie()
    {

		if (false==GlobaleData.DataIsCorrect(persioninfo.jhDuiLie, ref persioninfo.jinhuipro, 0))
		{
			SetPirate(2);
			// On a failed check the queue size falls back to 2, the size NewGame starts with.
			persioninfo.jhDuiLie = 2;
		}
		else
		{
			// Grows the queue by exactly one per call and re-derives its companion value.
			int newv = persioninfo.jhDuiLie + 1;
			persioninfo.jinhuipro = GlobaleData.ChangeValue(newv, 0);
			persioninfo.jhDuiLie = newv;
		}
        
    }
    public int GetJiuJijinCount()
    {
        return persioninfo.jiujicount;
    }
    public void AddJiuJijinCount()
    {
        persioninfo.jiujicount++;
    }

    public void AddMoney(BigInteger addvalue)
    {
        persioninfo.money += addvalue;
    }
    public BigInteger MoneyAddRate(int rate)
    {
        // Adds money times rate: a rate of 1 doubles the balance and a rate of 2 triples it. The
        // amount added is returned.
        BigInteger rateMoney = persioninfo.money * rate;
        persioninfo.money += rateMoney;
        return rateMoney;
    }
    public bool DeductMoney(BigInteger value)
    {
        // When funds are short, the balance is left untouched and no refresh happens.
        if (persioninfo.money < value)
        {
            //没办法扣，因为钱不够
            return false;
        }
        persioninfo.money -= value;
        Game.Instance.UpdatePersonShowInfo();
        return true;
    }
    public bool DeductMoney2(BigInteger value)
    {
        if (persioninfo.money < value)
        {
            //没办法扣，因为钱不够,抹零
            persioninfo.money = 0;
            return false;
        }
        persioninfo.money -= value;
        Game.Instance.UpdatePersonShowInfo();
        return true;
    }
    /// <summary>
    /// 获取热销的货架
    /// </summary>
    /// <returns></returns>
    public GoodsBigType GetHotHuoJia()
    {
        for (int i = 0; i < huoJiaInfoList.Count; i++)
        {
            HuoJiaInfo info = huoJiaInfoList[i];
            if (info.IsHot)
            {
                return info.HuoJiaType;
            }
        }
        // GoodsBigType_count is the "no hot shelf" result; callers must test for it before using
        // the value as an index.
        return GoodsBigType.GoodsBigType_count;
    }
    public bool IsEnoughMoney(BigInteger value)
    {
        return value <= persioninfo.money;
    }
    public void XiaJiaGoods(HuoJiaInfo info)
    {
        GoodsSmallType goodstype = GoodsSmallType.GoodsSmallType_count;
        long num = 0;
        // The shelf reports its goods type and count through ref. If no goods entry matches that
        // type, the count is not moved anywhere.
        info.GetGoodsInfo(ref goodstype, ref num);

        GoodsInfo goodsinfo = GetGoodsInfo(goodstype);
        
        if (null != goodsinfo)
        {
            goodsinfo.HJtoKC(num);
        }

        
    }
    /// <summary>
    /// 查看汽车
    /// </summary>
    /// <returns></returns>
    public bool IsGetCar(int index)
    {
        int num = persioninfo.carinfo.Length;
        // Indices past the end are clamped to the last flag; a negative index throws.
        index = Mathf.Min(index, num-1);
        // carinfo holds one character per car, and any character other than '0' counts as owned.
        if ('0' != persioninfo.carinfo[index])
        {
            return true;
        }
        return false;
    }
    public void SetGetCar(int index)
    {
        int num = persioninfo.carinfo.Length;
        index = Mathf.Min(index, num - 1);
        // Strings are immutable, so the flag string is rebuilt with the changed character.
        StringBuilder builder = new StringBuilder(persioninfo.carinfo);
        builder[index] = '1';
        persioninfo.carinfo = builder.ToString();
    }
    public int GetTotalCarSize()
    {
        int num = persioninfo.carinfo.Length;
        int n = 0;
        for (int i = 0; i < num; i++)
        {
            if ('0' != persioninfo.carinfo[i])
            {
                n++;
            }
        }
        return n;
    }
    /// <summary>
    /// 是否获得IP
    /// </summary>
    /// <returns></returns>
    public bool IsGetShaTan(int index)
    {
        int num = persioninfo.shataninfo.Length;
        // Same clamping and '0'-means-not-owned rule as the car flags, applied to shataninfo.
        index = Mathf.Min(index, num - 1);
        if ('0' != persioninfo.shataninfo[index])
        {
            return true;
        }
        return false;
    }
    public void SetGetShaTan(int index)
    {
        int num = persioninfo.shataninfo.Length;
        index = Mathf.Min(index, num - 1);
        StringBuilder builder = new StringBuilder(persioninfo.shataninfo);
        builder[index] = '1';
        persioninfo.shataninfo = builder.ToString();
    }
    public int GetTotalShaTanSize()
    {
        int num = persioninfo.shataninfo.Length;
        int n = 0;
        for (int i = 0; i < num; i++)
        {
            if ('0' != persioninfo.shataninfo[i])
            {
                n++;
            }
        }
        return n;
    }
    public void SWJiangChange(int v)
    {
		string str = string.Empty;
		// Picks the localized message and log style by sign: string 174 in error style for a loss,
		// string 134 in good style otherwise, including 0.
		if (v < 0)
		{
			str = string.Format(LgManager.GetLgById(174), v);
			Game.Instance.LogTextUI.Show(str, LogType.LogType_error);
		}
		else
		{
			str = string.Format(LgManager.GetLgById(134), v);
			Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
		}
		// Goes through the Game.GameDataManager accessor rather than this instance; AddShengWang
		// then applies the protected-value check.
		Game.GameDataManager.AddShengWang(v);
    }
    /// <summary>
    /// 个人等级
    /// </summary>
    public PersonalLvl PersonLvl
    {
        get { return persioninfo.personalLvl; }
        private set { persioninfo.personalLvl = value; }
    }
    public void PersonUpLvl()
    {
        // Steps the enum to the next value, with no upper bound here; CheckPersonalUpGrade stops
        // at the end of targetInfoList.
        PersonLvl = PersonLvl + 1;
        Game.Instance.UpdatePersonShowInfo();
    }
    public void Reset()
    {
        // Clears the lists and the managers but leaves persioninfo, so NewGame or OpenFile must
        // run afterwards.
        goodsInfoList.Clear();
        huoJiaInfoList.Clear();
        targetInfoList.Clear();
        GameEventM.RemoveAllEvent();
        ChengJiuM.Reset();
    }

    public string GetPersonLvlStr()
    {
        int index = (int)persioninfo.personalLvl;
        return string.Format("{0}", LgManager.GetPersonalLvlStr(index));
    }
    /// <summary>
    /// 获取商品列表
    /// </summary>
    /// <returns></returns>
    public void GetGoodInfoListByType(GoodsBigType type, List<GoodsInfo> typeGoodinfolist)
    {
        
        // Appends to the caller's list without clearing it; only open goods with stock above 0 and
        // the matching big type are added.
        for (int i = 0; i < goodsInfoList.Count; i++)
        {
            GoodsInfo info = goodsInfoList[i];
            if (info.IsOpen&&0<info.KCNum && type == goodsInfoList[i].GoodsBigtype())
            {
                typeGoodinfolist.Add(info);
            }
        }
    }
    /// <summary>
    /// 根据类型获取打开的商品信息
    /// </summary>
    public GoodsInfo GetGoodsInfo(GoodsSmallType type)
    {
        for (int i = 0; i < goodsInfoList.Count; i++)
        { 
            // Returns the first entry with that type whether it is open or not; null only when the
            // type is absent from the list.
            if (type == goodsInfoList[i].GoodsSmallType)
            {
                return goodsInfoList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 每小时出售
    /// </summary>
    /// <returns></returns>
    public long GetPesSecondSellNum()
    {
        // Returns the full customer-flow value, including the zstime bonus.
        long v = GetkeLiuLiang();
        return v;
    }
    /// <summary>
    /// 根据类型获取打开的货架
    /// </summary>
    public HuoJiaInfo GetHuoJiaInfo(GoodsBigType type)
    {
        for (int i = 0; i < huoJiaInfoList.Count; i++)
        {
            if (type == huoJiaInfoList[i].HuoJiaType)
            {
                return huoJiaInfoList[i];
            }
        }
        return null;
    }
    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        return ChengJiuM.GetChengJiuList(infoList);
    }
    /// <summary>
    /// 获取招聘信息列表
    /// </summary>
    /// <param name="infolist"></param>
    public void GetZhaoPingList(out List<CellDataInfo> infoList)
    {
        // Always hands back a new empty list.
        infoList = new List<CellDataInfo>();
    }
    public void NewGame(string inputName)
    {
		// Run against empty lists, for example after Reset; the loops below append, and a second
		// run would add duplicate entries that lookups would then find first.
		IsGuaJiData = false;
        PersonShengWang = 0;
        OffLineTime = 0;
        GameEventM.InitInfo();
        ChengJiuM.InitInfo();
        // Starting balance, parsed as base 10.
        persioninfo.money = new BigInteger("52025", 10);

		persioninfo.zhuanshi = 0;
		// Each protected counter is set first, then its companion value is seeded with
		// GlobaleData.GetDateKey, so the first DataIsCorrect check passes.
		persioninfo.zsProtected = GlobaleData.GetDateKey(persioninfo.zhuanshi, 0);

        persioninfo.ckSpace = 800;
        persioninfo.jhDuiLie = 2;
		persioninfo.jinhuipro = GlobaleData.GetDateKey(persioninfo.jhDuiLie, 0);
		persioninfo.jiujicount = 0;
		persioninfo.shengwang = 0;
		persioninfo.swProtected = GlobaleData.GetDateKey(persioninfo.shengwang, 0);
		
        PersonLvl = PersonalLvl.PersonalLvl_0;
        persioninfo.name = "赚钱养家";
        persioninfo.ResetZiChanInfo();
       
        // Every goods type gets an entry at level 1. Types 0–3, 52–54, 60 and 90 start open with
        // 40 in stock, type 30 starts open with 30, and the rest stay closed.
        for (GoodsSmallType type = GoodsSmallType.GoodsSmallType_0; type < GoodsSmallType.GoodsSmallType_count; ++type)
        {
            GoodsInfo info = new GoodsInfo(type);
            if (type < GoodsSmallType.GoodsSmallType_4)
            {
                info.IsOpen = true;
                info.KCNum = 40;
            }
            else if (GoodsSmallType.GoodsSmallType_52 <= type && type < GoodsSmallType.GoodsSmallType_55)
            {
                info.IsOpen = true;
                info.KCNum = 40;
            }
            else if (type == GoodsSmallType.GoodsSmallType_90)
            {
                info.IsOpen = true;
                info.KCNum = 40;
            }
            else if (type == GoodsSmallType.GoodsSmallType_60)
            {
                info.IsOpen = true;
                info.KCNum = 40;
            }
            else if (type == GoodsSmallType.GoodsSmallType_30)
            {
                info.IsOpen = true;
                info.KCNum = 30;
            }
            info.Level = 1;
            goodsInfoList.Add(info);
        }
        // Every shelf type gets an entry at level 1; whether it is open is left to HuoJiaInfo.
        for (GoodsBigType type = GoodsBigType.GoodsBigType_0; type < GoodsBigType.GoodsBigType_count; ++type)
        {
            HuoJiaInfo info = new HuoJiaInfo(type);
            info.Level = 1;
            huoJiaInfoList.Add(info);
        }

        InitTargetInfoList();
    }
    /// <summary>
    /// 获取目标信息列表
    /// </summary>
    /// <param name="infolist"></param>
    public void GetTargetInfoList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        // Copies the entries into a new list; the TargetInfo objects themselves are shared with
        // targetInfoList.
        foreach (var info in targetInfoList)
        {
            list.Add(info);
        }
    }
    public TargetInfo GetTargetInfo(int lvl)
    {
        int num = targetInfoList.Count;
        // Levels past the end map to the last target.
        lvl = Math.Min(num - 1, lvl);
        return targetInfoList[lvl];
    }
    /// <summary>
    /// 检查公司是否满足升级要求
    /// </summary>
    public bool CheckPersonalUpGrade()
    {
        int nowlevel = (int)PersonLvl;
        int num = targetInfoList.Count;
        // With 13 targets, level 13 and above have no next requirement, so the function returns
        // false.
        if (num<=nowlevel)
        {
            return false;
        }
        TargetInfo targetinfo = targetInfoList[nowlevel];
        if (GetPersionMoney() < targetinfo.needMoney)
        {
            return false;
        }
        if (PersonShengWang < targetinfo.needsw)
        {
            return false;
        }
        if (GetCKSpace() < targetinfo.ckSPace)
        {
            return false;
        }
        if (GetJHDuiLieMax() < targetinfo.yunSHuDuiLie)
        {
            return false;
        }
        // Each listed shelf type must exist and be at or above the required level.
        var produceList = targetinfo.produceList;
        foreach (var variable in produceList)//Dictionary<GoodsBigType, int>
        {
            GoodsBigType type = variable.Key;
            int xq_lvl = variable.Value;
            HuoJiaInfo huojiainfo = GetHuoJiaInfo(type);
            if (null == huojiainfo)
            {
                return false;
            }
            if (huojiainfo.Level <xq_lvl)
            {
                return false;
            }
        }
        // The level is raised before the reward. An addMoneyBuff of 1 doubles the balance and 2
        // (the last entry) triples it; the added amount is reported in the event.
        PersonUpLvl();
        //增加奖励
       BigInteger addResMoney= MoneyAddRate(targetinfo.addMoneyBuff);

        Debug.Log("升级啦");
        GameEventM.AddGameEvent(new GameUpgradeTips(targetinfo.level, addResMoney));
        return true;
    }

    private void InitTargetInfoList()
    {
        // Cleared first, so repeated calls from NewGame and OpenFile do not duplicate entries.
        targetInfoList.Clear();

		// Entries are added in level order 1..13, so list position matches the level the player is
		// leaving; reordering them would change every level lookup.
		TargetInfo info = new TargetInfo();
		info.level = PersonalLvl.PersonalLvl_1;
		info.needMoney = new BigInteger("20000", 10);
		info.produceList.Add(GoodsBigType.GoodsBigType_0, 2);
		info.produceList.Add(GoodsBigType.GoodsBigType_1, 2);
		info.ckSPace = 5000;
		info.yunSHuDuiLie = 0;
		info.needsw = 10;
        info.addMoneyBuff = 1;
		targetInfoList.Add(info);

		TargetInfo info_1 = new TargetInfo();
		info_1.level = PersonalLvl.PersonalLvl_2;
		info_1.needMoney = new BigInteger("500000", 10);
		info_1.produceList.Add(GoodsBigType.GoodsBigType_0, 10);
		info_1.produceList.Add(GoodsBigType.GoodsBigType_1, 5);
		info_1.produceList.Add(GoodsBigType.GoodsBigType_3, 5);
		info_1.ckSPace = 12000;
		info_1.yunSHuDuiLie = 3;
		info_1.needsw = 50;
		info_1.addMoneyBuff = 1;
		targetInfoList.Add(info_1);


		TargetInfo info_2 = new TargetInfo();
		info_2.level = PersonalLvl.PersonalLvl_3;
		info_2.needMoney = new BigInteger("1850000", 10);
		info_2.produceList.Add(GoodsBigType.GoodsBigType_1, 25);
		info_2.produceList.Add(GoodsBigType.GoodsBigType_2, 25);
		info_2.produceList.Add(GoodsBigType.GoodsBigType_4, 25);
		info_2.ckSPace = 30000;
		info_2.yunSHuDuiLie = 5;
		info_2.needsw = 300;
		info_2.addMoneyBuff = 1;
		targetInfoList.Add(info_2);

		TargetInfo info_3 = new TargetInfo();
		info_3.level = PersonalLvl.PersonalLvl_4;
		info_3.needMoney = new BigInteger("5800000", 10);
		info_3.produceList.Add(GoodsBigType.GoodsBigType_0, 50);
		info_3.produceList.Add(GoodsBigType.GoodsBigType_2, 50);
		info_3.produceList.Add(GoodsBigType.GoodsBigType_4, 50);
		info_3.ckSPace = 60000;
		info_3.needsw = 800;
		info_3.addMoneyBuff = 1;
		targetInfoList.Add(info_3);

        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_5;
        info.needMoney = new BigInteger("18800000", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_1, 50);
        info.produceList.Add(GoodsBigType.GoodsBigType_2, 50);
        info.produceList.Add(GoodsBigType.GoodsBigType_4, 50);
        info.ckSPace = 100000;
        info.yunSHuDuiLie = 7;
        info.needsw = 1500;
		info.addMoneyBuff = 1;
        targetInfoList.Add(info);


        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_6;
        info.needMoney = new BigInteger("68800000", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_1, 80);
        info.produceList.Add(GoodsBigType.GoodsBigType_2, 80);
        info.produceList.Add(GoodsBigType.GoodsBigType_3, 80);
        info.ckSPace = 200000;
        info.yunSHuDuiLie = 8;
        info.needsw = 2500;
		info.addMoneyBuff = 1;
        targetInfoList.Add(info);
		
        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_7;
        info.needMoney = new BigInteger("288800000", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_0, 90);
        info.produceList.Add(GoodsBigType.GoodsBigType_1, 90);
        info.produceList.Add(GoodsBigType.GoodsBigType_4, 90);
        info.ckSPace = 500000;
        info.yunSHuDuiLie = 10;
        info.needsw = 4000;
		info.addMoneyBuff = 1;
        targetInfoList.Add(info);



        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_8;
        info.needMoney = new BigInteger("888800000", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_0, 100);
        info.produceList.Add(GoodsBigType.GoodsBigType_2, 100);
        info.produceList.Add(GoodsBigType.GoodsBigType_4, 100);
        info.ckSPace = 800000;
        info.needsw = 8000;
		info.addMoneyBuff = 1;
        targetInfoList.Add(info);

        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_9;
        info.needMoney = new BigInteger("4888800000", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_2, 120);
        info.produceList.Add(GoodsBigType.GoodsBigType_3, 120);
        info.produceList.Add(GoodsBigType.GoodsBigType_4, 120);
        info.ckSPace = 1000000;
        info.needsw = 12000;
		info.addMoneyBuff = 1;
        targetInfoList.Add(info);

        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_10;
        info.needMoney = new BigInteger("9998800000", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_0, 130);
        info.produceList.Add(GoodsBigType.GoodsBigType_1, 130);
        info.produceList.Add(GoodsBigType.GoodsBigType_2, 130);
        info.ckSPace = 2500000;
        info.needsw = 15000;
		info.addMoneyBuff = 1;
        targetInfoList.Add(info);

        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_11;
        info.needMoney = new BigInteger("69998800000", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_0, 150);
        info.produceList.Add(GoodsBigType.GoodsBigType_1, 150);
        info.produceList.Add(GoodsBigType.GoodsBigType_4, 150);
        info.ckSPace = 4800000;
        info.needsw = 25000;
		info.addMoneyBuff = 1;
        targetInfoList.Add(info);

        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_12;
        info.needMoney = new BigInteger("399998800000", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_0, 190);
        info.produceList.Add(GoodsBigType.GoodsBigType_3, 190);
        info.produceList.Add(GoodsBigType.GoodsBigType_4, 190);
        info.ckSPace = 6888888;
        info.yunSHuDuiLie = 15;
        info.needsw = 30000;
		info.addMoneyBuff = 1;
        targetInfoList.Add(info);

        info = new TargetInfo();
        info.level = PersonalLvl.PersonalLvl_13;
        info.needMoney = new BigInteger("999999999999", 10);
        info.produceList.Add(GoodsBigType.GoodsBigType_2, 250);
        info.produceList.Add(GoodsBigType.GoodsBigType_3, 250);
        info.produceList.Add(GoodsBigType.GoodsBigType_4, 250);
        info.ckSPace = 88888888;
        info.yunSHuDuiLie = 20;
        info.needsw = 60000;
		info.addMoneyBuff = 2;
        targetInfoList.Add(info);
    }
    /// <summary>
    /// 获取商品列表
    /// </summary>
    /// <param name="list"></param>
    public void GetGoodsInfoList(out List<CellDataInfo> list, int type)
    {
        list = new List<CellDataInfo>();
        foreach (var info in goodsInfoList)
        {
            if (info == null) {
                Debug.Log("null goods");
            }
            // -1 means all goods; otherwise type is compared with the goods' big type as an int.
            if (type == -1)
            {
                list.Add(info);
            }
            else if ((int)(info.GoodsBigtype()) == type)
            {
                list.Add(info);
            }
        }
    }
    /// <summary>
    /// 获取Huojia列表
    /// </summary>
    /// <param name="list"></param>
    public void GetHuoJiaInfoList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        foreach (var info in huoJiaInfoList)
        {
            list.Add(info);
        }
    }
    public void SellAllGoods()
    {
        // The count is read once before the loop.
        for (int i = 0, cout = huoJiaInfoList.Count; i < cout; i++)
        {
            HuoJiaInfo info = huoJiaInfoList[i];
            if (info.IsOpen)
            {
                info.SellAll();
            }
        }
    }
    public void UpdateEvent(float dt)
    {
        
        // Goods update before shelves. The level-up check then runs on the updated totals, and the
        // timers and achievements advance last.
        for (int i = 0, cout = goodsInfoList.Count; i < cout; i++)
        {
            GoodsInfo info = goodsInfoList[i];
            if (info.IsOpen)
            {
                info.UpdateEvent(dt);
            }
        }
        
        for (int i = 0, cout = huoJiaInfoList.Count; i < cout; i++)
        {
            HuoJiaInfo info = huoJiaInfoList[i];
            if (info.IsOpen)
            {
                info.UpdateEvent(dt);
            }
            
        }
        // At most one level-up per tick, because the check looks only at the current level's
        // target.
        CheckPersonalUpGrade();
        UpdateDoubleJiaSuTime(dt);
        UpdateJiuHuiTime(dt);
        UpdateZsTime(dt);
        ChengJiuM.UpdateEvent(dt);

    }

    private string GetFilePath()
    {
        // Resolves to supermarket.xml directly under Application.persistentDataPath.
        string path = string.Format("{0}{1}{2}", Application.persistentDataPath, "/supermarket", ".xml");
        return path;
    }
    public bool IsGuaJiData
    {
        get;
        set;
    }
    public long AutoGoodsNum
    {
        get;
        set;
    }
    public long AutoGoodsSJCount
    {
        get;
        set;
    }
    public void HandleOffLineTimeEvent(DateTime newtime, DateTime oldtime)
    {
        TimeSpan span = newtime - oldtime;
        // Truncated to whole seconds; a clock that went backwards gives a negative value.
        int t = (int)span.TotalSeconds;
        Debug.Log(string.Format("offlinetime = {0} ", t));

        int maxSpanTime = 2 * 24 * 3600;
        // Offline time is capped at 2 days, which is 172800 s.
        t = Mathf.Min(maxSpanTime, t);

        BigInteger oldMoney = persioninfo.money;
        string str1 = $"oldm = {oldMoney}";
        // IsGuaJiData is true only while the offline span is simulated, so other code can tell
        // offline updates from live ones.
        IsGuaJiData = true;
        if (0 < t)
        {
            // The whole offline span is applied as one step of t seconds rather than many small
            // ticks.
            Game.Instance.UpdateEvent(t);
        }
        IsGuaJiData = false;
        // Clears the stored flag. IsAdsGuaJi_Temp, set in OpenFile before this runs, keeps the
        // value that was loaded.
        persioninfo.isadsgj = 0;//无论广告挂机与否状态取消，简化规则

        BigInteger newMoney=persioninfo.money;

        BigInteger rmoney = newMoney - oldMoney;

        string str2 = $" newm={newMoney}";
        Debug.Log($"oldm:{str1} --- newm:{str2} ---dm:{rmoney.ToString()}");

        // A loss or no change is reported as 0 profit.
        if (rmoney <= 0)
        {
            rmoney = 0;
            Debug.Log("not OffLineProfit");
        }
        if (t <= 0)
        {
            t = 0;
        }
        OffLineTime = t;
        OffLineProfit = rmoney;
    }
    public void DeleteFile()
    {
        string filename = GetFilePath();
        if (File.Exists(filename))
        {
            File.Delete(filename);
        }
    }
    public void SaveChengJiu()
    {
        ChengJiuM.Save();
    }
    public void SaveGame()
    {
        SaveFile();
        SaveChengJiu();
    }
    public void SaveFile()
    {
        
        string filename = GetFilePath();
		string headerstr = SaveFileHeader();
		string huojiainfostr = SaveHuoJiaInfo();
		string detail1 = SaveGoodsInfo();
		// The body is the header, the shelves and the goods joined by newlines; only this text is
		// hashed.
		string infostr = string.Format("{0}\n{1}\n{2}", headerstr, huojiainfostr, detail1);
		string key = GlobaleData.GetFileKey();
		//加上校验值
		
		MD5 md5 = MD5.Create();
		string hash = StrHadle.GetMD5Hash(md5, infostr);
		
		// The hash goes in the tail element's "time" attribute, and the root element, opened by
		// SaveFileHeader, is closed after it.
		string checkStr = string.Format("<tail  time=\"{0}\"/>", hash);
		string lastStr = string.Format("{0}\n{1}\n</solvabex>", infostr, checkStr);


        string miwen = StrHadle.EncryptDES(lastStr, key);

        int len = miwen.Length;

        string str1 = string.Empty;
        string str2 = string.Empty;
        // Writes all even-index characters, then all odd-index ones: "abcdef" becomes "ace" +
        // "bdf" = "acebdf".
        for (int i = 0; i < len; i += 2)
        {
            str1 += miwen[i];
        }
        for (int i = 1; i < len; i += 2)
        {
            str2 += miwen[i];
        }
        string filestr = str1 + str2;

        File.WriteAllText(filename, filestr);
    }
    public bool OpenFile()
    {
        // Managers and targets are initialized even when no file exists or loading later returns
        // false.
        ChengJiuM.InitInfo();
        GameEventM.InitInfo();
        InitTargetInfoList();
        string filename = GetFilePath();
        if (File.Exists(filename))
        {
            string filestr = File.ReadAllText(filename);
            Debug.Log("read file:" + filestr);

            int l = filestr.Length;
            int h = l / 2;
            StringBuilder builder = new StringBuilder();

            // Rebuilds the order by taking one character from each half in turn: "acebdf" with h =
            // 3 gives a,b c,d e,f = "abcdef".
            for (int i = 0; i < h; i++)
            {
                builder.Append(filestr[i]);
                builder.Append(filestr[i + h]);
            }
            if ((l % 2) != 0)
            {
                builder.Append(filestr[h]);
                Debug.Log("奇数个");
            }
            else
            {
                Debug.Log("偶数个");
            }
            
            string miwen = builder.ToString();

            string key = GlobaleData.GetFileKey();

            int offset = GlobaleData.GetFileOffset();

            string miwenjiemi = StrHadle.DecryptDES(miwen, key);

            Debug.Log("存档数据:" + miwenjiemi);

            // The hash in SaveFile covers only the body before the "<tail>" line and the closing
            // "</solvabex>". The offset must equal the length of that appended text, so that this
            // substring is exactly the text that was hashed.
            string dataSerr = miwenjiemi.Substring(0, miwenjiemi.Length - offset);

            MD5 md5 = MD5.Create();
            // Hashes only the body, matching the text that SaveFile hashed.
            string hash = StrHadle.GetMD5Hash(md5, dataSerr);

            XmlDocument docetest = new XmlDocument();
            docetest.LoadXml(miwenjiemi);
            XmlNode tailnode = docetest.SelectSingleNode("solvabex").LastChild;
            string savedHash = tailnode.Attributes["time"].Value;
            // On a mismatch the method returns false before any saved value is applied.
            if (savedHash.Equals(hash))
            {
                Debug.Log("存档合法 code = " + savedHash);
            }
            else
            {
                Debug.Log("存档被修改过");
                return false;
            }

            XmlNode xn = docetest.SelectSingleNode("solvabex");
            PersonalName = xn.Attributes["name"].Value;
            string repalceStr = string.Empty;
            // The loaded name is passed through WordFilter, and matches are replaced with "*".
            WordFilter.filter(PersonalName, out repalceStr, 2, false, false, "*");
            PersonalName = repalceStr;

            PersonLvl = (PersonalLvl)int.Parse(xn.Attributes["lvl"].Value);
            persioninfo.money = new BigInteger(xn.Attributes["money"].Value, 10);
            PersonShengWang = int.Parse(xn.Attributes["sw"].Value);
			persioninfo.swProtected = int.Parse(xn.Attributes["swp"].Value);
            persioninfo.pirateLvl = int.Parse(xn.Attributes["ispirate"].Value);
            // Levels 0 and 1 load as 0, so only level 2 and above carry over between sessions.
            if (persioninfo.pirateLvl <= 1)
            {
                persioninfo.pirateLvl = 0;
            }
			// SetPirate saves the game whenever it raises the level, so a failed check here writes
			// the file while loading is still under way.
			if (false == GlobaleData.DataIsCorrect(PersonShengWang, ref persioninfo.swProtected, 0))
			{
				PersonShengWang = 0;
				SetPirate(2);
			}
            persioninfo.ResetZiChanInfo();


            persioninfo.carinfo = xn.Attributes["carinfo"].Value;
            persioninfo.shataninfo = xn.Attributes["shataninfo"].Value;
            persioninfo.lastExitTime = Convert.ToDateTime(xn.Attributes["lt"].Value);
            persioninfo.doubleJaiSu = float.Parse(xn.Attributes["dt"].Value);
            // Re-applies the 5-hour cap to the loaded double-speed time.
            LimitJiaSuTime();
            persioninfo.jiuhuiTime = float.Parse(xn.Attributes["jt"].Value);
            persioninfo.lastTimeJiuHuisw = int.Parse(xn.Attributes["ljts"].Value);
            persioninfo.zhuanshi = int.Parse(xn.Attributes["zs"].Value);
			persioninfo.zsProtected = int.Parse(xn.Attributes["zsp"].Value);
			if (false == GlobaleData.DataIsCorrect(persioninfo.zhuanshi, ref persioninfo.zsProtected, 0))
			{
				persioninfo.zhuanshi = 0;
				SetPirate(2);
			}
            persioninfo.jiujicount = int.Parse(xn.Attributes["jiujijin"].Value);
            persioninfo.zstime = float.Parse(xn.Attributes["zstime"].Value);
            persioninfo.zs0 = int.Parse(xn.Attributes["zs0"].Value);
            persioninfo.zs1 = int.Parse(xn.Attributes["zs1"].Value);
            persioninfo.zs2 = int.Parse(xn.Attributes["zs2"].Value);
            persioninfo.isadsgj = int.Parse(xn.Attributes["gj"].Value);
            Debug.Log("isadsgj = " + persioninfo.isadsgj);
            // Snapshot taken before HandleOffLineTimeEvent clears isadsgj at the end of loading.
            IsAdsGuaJi_Temp = persioninfo.isadsgj == 1;
            persioninfo.signinday = int.Parse(xn.Attributes["sign"].Value);
            persioninfo.freead = int.Parse(xn.Attributes["freead"].Value);
            persioninfo.ckSpace = long.Parse(xn.Attributes["ckspace"].Value);
            persioninfo.jhDuiLie = int.Parse(xn.Attributes["jhduilie"].Value);
			persioninfo.jinhuipro = int.Parse(xn.Attributes["jinhuipro"].Value);
			if (false == GlobaleData.DataIsCorrect(persioninfo.jhDuiLie, ref persioninfo.jinhuipro, 0))
			{
				// On a failed check the queue size falls back to 1 here, while AddJHDuiLie falls
				// back to 2.
				persioninfo.jhDuiLie = 1;
				SetPirate(2);
			}
            // Child elements other than the two lists, such as the hash tail, are only logged.
            XmlNodeList nodeliststr = docetest.SelectSingleNode("solvabex").ChildNodes;
            foreach (XmlElement xe in nodeliststr)
            {
                
                if (xe.Name == "goodsinfolist")
                {
                    OpenGoodsInfoList(xe);
                }
                else if (xe.Name == "huojiainfolist")
                {
                    OpenHuoJiInfoList(xe);
                }
                else {
                    Debug.Log("other node :" + xe.Name);
                }
            }
            // Runs last, so the offline simulation works on fully loaded goods and shelves; the
            // time span is network time minus the saved exit time.
            HandleOffLineTimeEvent(Game.Instance.NetWorkTime.GetCurrentTime(), persioninfo.lastExitTime);
            Debug.Log("打开游戏存档成功");

            return true;
        }
        Debug.Log("File not exists");
        return false;
    }
    private string SaveGoodsInfo()
    {
        int num = goodsInfoList.Count;
        string str = string.Empty;
        for (int i = 0; i < num; i++)
        {
            GoodsInfo uniInfo = goodsInfoList[i];
            if (uniInfo.IsOpen)
            {
                string str1 = uniInfo.Save();
                // Only open goods are written, each on its own line.
                str = string.Format("{0}\n{1}", str, str1);
            }
            
        }

		string res = string.Format("<goodsinfolist>{0}\n</goodsinfolist>", str);
        return res;
    }
    private void OpenGoodsInfoList(XmlElement elm)
    {
        goodsInfoList.Clear();
        // Every type is recreated fresh, then only saved entries are overwritten by index; types
        // missing from the save keep the defaults of a new GoodsInfo.
        for (GoodsSmallType type = GoodsSmallType.GoodsSmallType_0; type < GoodsSmallType.GoodsSmallType_count; ++type)
        {
            GoodsInfo info = new GoodsInfo(type);
            goodsInfoList.Add(info);
        }
        XmlNodeList nodelist = elm.ChildNodes;
        foreach (XmlElement item in nodelist)
        {
            GoodsSmallType type = (GoodsSmallType)int.Parse(item.GetAttribute("type"));
            // The saved "type" must be a valid GoodsSmallType value, since it is used directly as
            // the list index.
            goodsInfoList[(int)type].Open(item);
        }
    }
    private string SaveHuoJiaInfo()
    {
        int num = huoJiaInfoList.Count;
        string str = string.Empty;
        for (int i = 0; i < num; i++)
        {
            HuoJiaInfo uniInfo = huoJiaInfoList[i];
            // Only open shelves are written.
            if (uniInfo.IsOpen)
            {
                string str1 = uniInfo.Save();
                str = string.Format("{0}\n{1}", str, str1);
            }
        }

		string res = string.Format("<huojiainfolist>{0}\n</huojiainfolist>", str);
        return res;
    }
    private void OpenHuoJiInfoList(XmlElement elm)
    {
        huoJiaInfoList.Clear();
        for (GoodsBigType type = GoodsBigType.GoodsBigType_0; type < GoodsBigType.GoodsBigType_count; ++type)
        {
            
            HuoJiaInfo info = new HuoJiaInfo(type);
            huoJiaInfoList.Add(info);
        }
        XmlNodeList nodelist = elm.ChildNodes;
        foreach (XmlElement item in nodelist)
        {
            // The saved "type" is used directly as the shelf list index.
            GoodsBigType type = (GoodsBigType)int.Parse(item.GetAttribute("type"));
            huoJiaInfoList[(int)type].Open(item);
        }
    }

    private string SaveFileHeader()
	{
		// The three protected counters are checked before the header is written; a failure only
		// raises pirateLvl, and the values are saved as they are.
		if (false == GlobaleData.DataIsCorrect(PersonShengWang, ref persioninfo.swProtected, 0))
		{
			SetPirate(2);
		}
		if (false == GlobaleData.DataIsCorrect(persioninfo.zhuanshi, ref persioninfo.zsProtected, 0))
		{
			SetPirate(2);
		}
		if (false == GlobaleData.DataIsCorrect(persioninfo.jhDuiLie, ref persioninfo.jinhuipro, 0))
		{
			SetPirate(2);
		}
		
		
		// The root element is left open here; SaveFile closes it. Attribute names must match the
		// ones OpenFile reads, and "lt" records the current network time as the exit time that the
		// next load uses to measure offline time.
		string str = string.Format("<solvabex  官方QQ群=\"{0}\" 郑重声明=\"为了避免存档失效，请勿随意修改存档\" name=\"{1}\" lvl=\"{2}\" money=\"{3}\" sw=\"{4}\" carinfo=\"{5}\" shataninfo=\"{6}\" lt=\"{7}\" dt=\"{8}\" jt=\"{9}\" ljts=\"{10}\" zs=\"{11}\" zs0=\"{12}\" zs1=\"{13}\" zs2=\"{14}\" gj=\"{15}\" sign=\"{16}\" freead=\"{17}\" ckspace=\"{18}\" jhduilie=\"{19}\" jiujijin=\"{20}\" zstime=\"{21}\" ispirate=\"{22}\" swp=\"{23}\" zsp=\"{24}\" jinhuipro=\"{25}\">",
			 GlobaleData.GetQQString(), PersonalName, (int)PersonLvl, GetPersionMoney().ToString(), PersonShengWang, persioninfo.carinfo, persioninfo.shataninfo, Game.Instance.NetWorkTime.GetCurrentTime().ToString(),
			 persioninfo.doubleJaiSu, persioninfo.jiuhuiTime, persioninfo.lastTimeJiuHuisw, persioninfo.zhuanshi, persioninfo.zs0, persioninfo.zs1, persioninfo.zs2, persioninfo.isadsgj,
			 persioninfo.signinday, persioninfo.freead, persioninfo.ckSpace, persioninfo.jhDuiLie, persioninfo.jiujicount, persioninfo.zstime,persioninfo.pirateLvl,persioninfo.swProtected,persioninfo.zsProtected,persioninfo.jinhuipro);

		return str;
	}
}
