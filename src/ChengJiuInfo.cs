/*
 * Tracks one achievement and its progress. GetCurValue reads the live counter for the
 * achievement's ChengJiuType from Game.GameDataManager, pairs it with a fixed target and stores
 * that target in MaxValue. CheckUpdate compares the two and latches IsFinish. GetName and GetDes
 * build display text from LgManager templates, filling in the target or the index within the
 * achievement's group. GetRewardInfo maps each type to a fixed amount of money, time or zhuanshi;
 * GetRewardStr formats that amount and GetReward grants it after setting IsGet. Save writes only
 * finished achievements, and Open restores just the claimed flag.
 */
using UnityEngine;
using System.Xml;

public class ChengJiuInfo : CellDataInfo
{
    public int desId;
    public ChengJiuInfo()
    {
    }

    /// <summary>
    /// Drives every lookup in this class. The range tests in GetName and GetDes treat each group
    /// (PersonalLvl_1..13, playads_0..6, sw_0..4, editname_0..2, jiujijin_0..2, ouyu_0..2) as the
    /// contiguous span between its first and last members, so those members must stay in order in
    /// the enum.
    /// </summary>
    public ChengJiuType ChengJiuType { get; set; }
    /// <summary>
    /// Every group except playads treats the LgManager name as a format template and fills its
    /// first placeholder.
    /// </summary>
    public override string GetName()
    {
        if (ChengJiuType.ChengJiuType_PersonalLvl_1 <= ChengJiuType && ChengJiuType <= ChengJiuType.ChengJiuType_PersonalLvl_13)
        {
            // The level group passes the text GetPersonalLvlStr2 returns for the enum's integer
            // value plus one, the same argument GetDes uses.
            return string.Format(LgManager.GetChenhgJiuName(ChengJiuType), LgManager.GetPersonalLvlStr2((int)ChengJiuType + 1));
        }
        else if (ChengJiuType.ChengJiuType_playads_0 <= ChengJiuType && ChengJiuType <= ChengJiuType.ChengJiuType_playads_6)
        {
            return LgManager.GetChenhgJiuName(ChengJiuType);
        }
        else if (ChengJiuType.ChengJiuType_sw_0 <= ChengJiuType && ChengJiuType <= ChengJiuType.ChengJiuType_sw_4)
        {
            // Enum minus enum yields the integer offset within the group, so ChengJiuType_sw_3
            // fills the template with 3 and ChengJiuType_sw_0 with 0; the three branches below
            // follow the same pattern.
            return string.Format(LgManager.GetChenhgJiuName(ChengJiuType), ChengJiuType - ChengJiuType.ChengJiuType_sw_0);
        }
        else if (ChengJiuType.ChengJiuType_editname_0 <= ChengJiuType && ChengJiuType <= ChengJiuType.ChengJiuType_editname_2)
        {
            return string.Format(LgManager.GetChenhgJiuName(ChengJiuType), ChengJiuType - ChengJiuType.ChengJiuType_editname_0);
        }
        else if (ChengJiuType.ChengJiuType_jiujijin_0 <= ChengJiuType && ChengJiuType <= ChengJiuType.ChengJiuType_jiujijin_2)
        {
            return string.Format(LgManager.GetChenhgJiuName(ChengJiuType), ChengJiuType - ChengJiuType.ChengJiuType_jiujijin_0);
        }
        else if (ChengJiuType.ChengJiuType_ouyu_0 <= ChengJiuType && ChengJiuType <= ChengJiuType.ChengJiuType_ouyu_2)
        {
            return string.Format(LgManager.GetChenhgJiuName(ChengJiuType), ChengJiuType - ChengJiuType.ChengJiuType_ouyu_0);
        }
        // The playads branch and any type outside the listed groups (car, shatan, all and others)
        // return the stored name unformatted.
        return LgManager.GetChenhgJiuName(ChengJiuType);
    }

    /// <summary>
    /// GetCurValue is called only to obtain max and refresh MaxValue; the 100 passed in is always
    /// replaced by MaxValue, and cur is not used. The template then receives that target, e.g.
    /// ChengJiuType_playads_3 formats with 512 and ChengJiuType_sw_1 with 500.
    /// </summary>
    public string GetDes()
    {
        long cur = 0;
        long max = 100;
        GetCurValue(ref cur, ref max);
        if (ChengJiuType.ChengJiuType_PersonalLvl_1 <= ChengJiuType && ChengJiuType <= ChengJiuType.ChengJiuType_PersonalLvl_13)
        {
            // The level group gets the level text rather than the numeric target, matching
            // GetName.
            return string.Format(LgManager.GetChenhgJiuDes(ChengJiuType), LgManager.GetPersonalLvlStr2((int)ChengJiuType + 1));
        }
        return string.Format(LgManager.GetChenhgJiuDes(ChengJiuType), max);
    }

    /// <summary>
    /// Only CheckUpdate sets this, and this class never clears it; Save writes an achievement only
    /// while it is true.
    /// </summary>
    public bool IsFinish { get; set; }
    public bool IsGet { get; set; }
    /// <summary>
    /// Written only by GetCurValue, so it reads 0 until that method has run for a type it handles.
    /// </summary>
    public long MaxValue{get;private set;}
       
    /// <summary>
    /// IsGet is set before the reward is looked up and granted. Money is passed on as the full
    /// long, while time and zhuanshi amounts are cast to int; a RewardType outside these three sets
    /// IsGet but adds nothing.
    /// </summary>
    public void GetReward()
    {
        IsGet = true;
        RewardInfo rewardInfo = GetRewardInfo();
        if(rewardInfo.type == RewardType.RewardType_money)
        {
            Game.GameDataManager.AddMoney(rewardInfo.rewardvalue);
        }
        else if(rewardInfo.type == RewardType.RewardType_time)
        {
            Game.GameDataManager.AddDoubleJiaSuTimeEvent((int)rewardInfo.rewardvalue);
        }
        else if(rewardInfo.type == RewardType.RewardType_zhuanshi)
        {
            Game.GameDataManager.AddZhunShi((int)rewardInfo.rewardvalue);
        }
    }

    /// <summary>
    /// An unfinished achievement yields an empty string, so only finished ones reach the saved XML.
    /// The element carries the type as its integer value and isGet as 1 or 0.
    /// </summary>
    public string Save()
    {
        string str = string.Empty;
        if(IsFinish)
        {
            str = string.Format("<chengjiu type=\"{0}\" isGet=\"{1}\"/>",(int)ChengJiuType,IsGet ? 1 : 0);
        }
        return str;
    }

    /// <summary>
    /// Reads only isGet. ChengJiuType and IsFinish keep their current values and must be set on the
    /// object by other means. A non-numeric attribute makes int.Parse throw, and any number other
    /// than 1 gives false.
    /// </summary>
    public void Open( XmlElement elm)
    {
        IsGet = int.Parse(elm.GetAttribute("isGet")) == 1;
    }

    /// <summary>
    /// Uses the same three branches as GetReward. Money is shown through GlobaleData.MoneySplit of
    /// its decimal string. Time is shown as the text with id 85 followed by GlobaleData.TimeToStr
    /// of the amount cast to int. Zhuanshi is shown as the text with id 7 followed by the number.
    /// Any other type returns an empty string.
    /// </summary>
    public string GetRewardStr()
    {
        string str = string.Empty;
        RewardInfo rewardInfo = GetRewardInfo();
        if (rewardInfo.type == RewardType.RewardType_money)
        {
            str = string.Format("{0}", GlobaleData.MoneySplit(rewardInfo.rewardvalue.ToString()));
        }
        else if (rewardInfo.type == RewardType.RewardType_time)
        {
            str = string.Format( "{0} {1}",LgManager.GetLgById(85), GlobaleData.TimeToStr((int)rewardInfo.rewardvalue));
        }
        else if (rewardInfo.type == RewardType.RewardType_zhuanshi)
        {
            str = string.Format("{0} {1}",LgManager.GetLgById(7), rewardInfo.rewardvalue);
        }
        return str;
    }

    public RewardInfo GetRewardInfo()
    {
        // Any type without a case below keeps these defaults of 10000 money.
        RewardInfo rewardinfo = new RewardInfo();
        rewardinfo.rewardvalue = 10000;
        rewardinfo.type = RewardType.RewardType_money;

        switch (ChengJiuType)
        {
            // The level rewards rise from money (1000, 20000) through time (1200 up to 5400) to
            // zhuanshi (10 up to 150).
            case ChengJiuType.ChengJiuType_PersonalLvl_1:
            {
                rewardinfo.rewardvalue = 1000;
                rewardinfo.type = RewardType.RewardType_money;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_2:
            {
                rewardinfo.rewardvalue = 20000;
                rewardinfo.type = RewardType.RewardType_money;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_3:
            {
                rewardinfo.rewardvalue = 1200;
                rewardinfo.type = RewardType.RewardType_time;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_4:
            {
                rewardinfo.rewardvalue = 2400;
                rewardinfo.type = RewardType.RewardType_time;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_5:
            {
                rewardinfo.rewardvalue = 3600;
                rewardinfo.type = RewardType.RewardType_time;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_6:
            {
                rewardinfo.rewardvalue = 4800;
                rewardinfo.type = RewardType.RewardType_time;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_7:
            {
                rewardinfo.rewardvalue = 5400;
                rewardinfo.type = RewardType.RewardType_time;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_8:
            {
                rewardinfo.rewardvalue = 10;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_9:
            {
                rewardinfo.rewardvalue = 20;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_10:
            {
                rewardinfo.rewardvalue = 30;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_11:
            {
                rewardinfo.rewardvalue = 50;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_12:
            {
                rewardinfo.rewardvalue = 80;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_PersonalLvl_13:
            {
                rewardinfo.rewardvalue = 150;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;

        // Ad-watching rewards are zhuanshi only, rising from 1 to 600 as the thresholds in
        // GetCurValue rise from 5 to 1314.
        case ChengJiuType.ChengJiuType_playads_0:
            {
                rewardinfo.rewardvalue = 1;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_playads_1:
            {
                rewardinfo.rewardvalue = 5;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_playads_2:
            {
                rewardinfo.rewardvalue = 10;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_playads_3:
            {
                rewardinfo.rewardvalue = 20;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_playads_4:
            {
                rewardinfo.rewardvalue = 100;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_playads_5:
            {
                rewardinfo.rewardvalue = 300;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_playads_6:
            {
                rewardinfo.rewardvalue = 600;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;

        // The sw rewards are money only, from 100000 up to 55000000.
        case ChengJiuType.ChengJiuType_sw_0:
            {
                rewardinfo.rewardvalue = 100000;
                rewardinfo.type = RewardType.RewardType_money;
            }
            break;
        case ChengJiuType.ChengJiuType_sw_1:
            {
                rewardinfo.rewardvalue = 500000;
                rewardinfo.type = RewardType.RewardType_money;
            }
            break;
        case ChengJiuType.ChengJiuType_sw_2:
            {
                rewardinfo.rewardvalue = 900000;
                rewardinfo.type = RewardType.RewardType_money;
            }
            break;
        case ChengJiuType.ChengJiuType_sw_3:
            {
                rewardinfo.rewardvalue = 5500000;
                rewardinfo.type = RewardType.RewardType_money;
            }
            break;
        case ChengJiuType.ChengJiuType_sw_4:
            {
                rewardinfo.rewardvalue = 55000000;
                rewardinfo.type = RewardType.RewardType_money;
            }
            break;

            
        case ChengJiuType.ChengJiuType_editname_0:
            {
                rewardinfo.rewardvalue = 2;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_editname_1:
            {
                rewardinfo.rewardvalue = 10;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_editname_2:
            {
                rewardinfo.rewardvalue = 50;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;

        

        case ChengJiuType.ChengJiuType_jiujijin_0:
            {
                rewardinfo.rewardvalue = 1;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_jiujijin_1:
            {
                rewardinfo.rewardvalue = 2;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_jiujijin_2:
            {
                rewardinfo.rewardvalue = 6;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;

        case ChengJiuType.ChengJiuType_ouyu_0:
            {
                rewardinfo.rewardvalue = 1;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_ouyu_1:
            {
                rewardinfo.rewardvalue = 5;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
        case ChengJiuType.ChengJiuType_ouyu_2:
            {
                rewardinfo.rewardvalue = 50;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;

            

        // The shatan amount 8888888888 exceeds the int range, so rewardvalue must be a long or
        // wider, and GetReward passes money amounts on uncast.
        case ChengJiuType.ChengJiuType_car:
            {
                rewardinfo.rewardvalue = 888888888;
                rewardinfo.type = RewardType.RewardType_money;
            }
            break;
        case ChengJiuType.ChengJiuType_shatan:
            {
                rewardinfo.rewardvalue = 8888888888;
                rewardinfo.type = RewardType.RewardType_money;
            }
             break;
        case ChengJiuType.ChengJiuType_all:
            {
                rewardinfo.rewardvalue = 888;
                rewardinfo.type = RewardType.RewardType_zhuanshi;
            }
            break;
           
        }
        return rewardinfo;
    }

    /// <summary>
    /// Both ref arguments are outputs only; their incoming values are ignored. Each case pairs a
    /// live counter with a target. For example, ChengJiuType_playads_3 after 300 ads gives cur 300
    /// and max 512, so CheckUpdate stays false. For a type with no case, cur is 0 and max is
    /// whatever MaxValue already held.
    /// </summary>
    public void GetCurValue(ref long cur,ref long max)
    {
        long curvalue = 0;
        switch (ChengJiuType)
        {
            // In the level group the target equals the number in the member name: PersonalLvl_1
            // through PersonalLvl_13 need levels 1 through 13, compared against PersonLvl cast to
            // int.
            case ChengJiuType.ChengJiuType_PersonalLvl_1:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 1;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_2:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 2;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_3:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 3;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_4:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 4;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_5:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 5;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_6:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 6;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_7:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 7;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_8:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 8;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_9:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 9;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_10:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 10;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_11:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 11;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_12:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 12;
                }
                break;
            case ChengJiuType.ChengJiuType_PersonalLvl_13:
                {
                    curvalue = (int)Game.GameDataManager.PersonLvl;
                    MaxValue = 13;
                }
                break;

            // Every playads target is compared against the same ad count from ChengJiuM, so
            // several of these achievements can finish in one CheckUpdate round when the count
            // jumps.
            case ChengJiuType.ChengJiuType_playads_0:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                    MaxValue = 5;
                }
                break;
            case ChengJiuType.ChengJiuType_playads_1:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                    MaxValue = 10;
                }
                break;
            case ChengJiuType.ChengJiuType_playads_2:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                    MaxValue = 100;
                }
                break;
            case ChengJiuType.ChengJiuType_playads_3:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                    MaxValue = 512;
                }
                break;
            case ChengJiuType.ChengJiuType_playads_4:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                    MaxValue = 666;
                }
                break;
            case ChengJiuType.ChengJiuType_playads_5:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                    MaxValue = 888;
                }
                break;
            case ChengJiuType.ChengJiuType_playads_6:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                    MaxValue = 1314;
                }
                break;

            // The reputation targets 100, 500, 1000, 5000 and 20000 are compared against
            // PersonShengWang.
            case ChengJiuType.ChengJiuType_sw_0:
                {
                    curvalue = Game.GameDataManager.PersonShengWang;
                    MaxValue = 100;
                }
                break;
            case ChengJiuType.ChengJiuType_sw_1:
                {
                    curvalue = Game.GameDataManager.PersonShengWang;
                    MaxValue = 500;
                }
                break;
            case ChengJiuType.ChengJiuType_sw_2:
                {
                    curvalue = Game.GameDataManager.PersonShengWang;
                    MaxValue = 1000;
                }
                break;
            case ChengJiuType.ChengJiuType_sw_3:
                {
                    curvalue = Game.GameDataManager.PersonShengWang;
                    MaxValue = 5000;
                }
                break;
            case ChengJiuType.ChengJiuType_sw_4:
                {
                    curvalue = Game.GameDataManager.PersonShengWang;
                    MaxValue = 20000;
                }
                break;

                
            case ChengJiuType.ChengJiuType_editname_0:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetEditNameCount();
                    MaxValue = 5;
                }
                break;
            case ChengJiuType.ChengJiuType_editname_1:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetEditNameCount();
                    MaxValue = 15;
                }
                break;
            case ChengJiuType.ChengJiuType_editname_2:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetEditNameCount();
                    MaxValue = 50;
                }
                break;

            

            // These counters come straight from Game.GameDataManager, not from ChengJiuM as the
            // editname and ouyu counters do.
            case ChengJiuType.ChengJiuType_jiujijin_0:
                {
                    curvalue = Game.GameDataManager.GetJiuJijinCount();
                    MaxValue = 2;
                }
                break;
            case ChengJiuType.ChengJiuType_jiujijin_1:
                {
                    curvalue = Game.GameDataManager.GetJiuJijinCount();
                    MaxValue = 5;
                }
                break;
            case ChengJiuType.ChengJiuType_jiujijin_2:
                {
                    curvalue = Game.GameDataManager.GetJiuJijinCount();
                    MaxValue = 20;
                }
                break;

            case ChengJiuType.ChengJiuType_ouyu_0:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetOuYuKakaCount();
                    MaxValue = 1;
                }
                break;
            case ChengJiuType.ChengJiuType_ouyu_1:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetOuYuKakaCount();
                    MaxValue = 3;
                }
                break;
            case ChengJiuType.ChengJiuType_ouyu_2:
                {
                    curvalue = Game.GameDataManager.ChengJiuM.GetOuYuKakaCount();
                    MaxValue = 7;
                }
                break;

            

            // The car and shatan targets are not literals. They are read from GlobaleData at call
            // time, so they follow whatever total size GlobaleData reports.
            case ChengJiuType.ChengJiuType_car:
                {
                    curvalue = Game.GameDataManager.GetTotalCarSize();
                    MaxValue = GlobaleData.GetCarSize();
                }
                break;
            case ChengJiuType.ChengJiuType_shatan:
                {
                    curvalue = Game.GameDataManager.GetTotalShaTanSize();
                    MaxValue = GlobaleData.GetShaTanSize();
                }
                break;
            // Progress mirrors IsFinish itself, so CheckUpdate cannot switch this one on. Only a
            // direct assignment to IsFinish can.
            case ChengJiuType.ChengJiuType_all:
                {
                    curvalue = IsFinish ? 1 : 0;
                    MaxValue = 1;
                }
                break;

        }
        // The outputs are copied only after the switch, so max always ends up equal to the stored
        // MaxValue.
        cur = curvalue;
        max = MaxValue;
    }

    /// <summary>
    /// Latches the result. Once max &lt;= cur has been seen, IsFinish stays true even if the
    /// counter later falls. Equality counts as reached, so ChengJiuType_ouyu_0 finishes at a count
    /// of exactly 1.
    /// </summary>
    public bool CheckUpdate()
    {
        long cur = 0, max = 100;
        GetCurValue(ref cur, ref max);
        if (max <= cur)
        {
            IsFinish = true;
        }
        return IsFinish;
    }

}
