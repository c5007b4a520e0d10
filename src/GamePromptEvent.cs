/*
 * Popup events driven by GameEventManager. SignInTips opens the sign-in panel once, 15 s after it
 * is queued, if sign-in is still possible. ADSProfit is a repeating offer that never finishes:
 * each Run shows a reward range scaled to the player's money and level, and the popup buttons
 * reschedule it through ResetTime, with longer gaps as showCount grows. GameUpgradeTips shows a
 * level-up notice and finishes when its button is clicked.
 */
using BigInteger2;
using UnityEngine;

public class SignInTips : GameEvent
{
    public SignInTips()
    {
        delayTime = 15f;
    }
    public override bool Run()
    {
        // Checked again at run time, since EnterGame checked 15 s earlier; the event ends whether
        // or not the panel opens.
        if (!Game.GameDataManager.IsCanSignIn())
        {
        }
        else
        {
            Game.Instance.SignInUI.Show();
        }
        IsDone = true;
        return true;
    }
}



public class ADSProfit : GameEvent
{
    /// <summary>
    /// Number of prompts shown so far. It lowers the reward divisors in Run and lengthens the gap
    /// in ResetTime.
    /// </summary>
    int showCount = 0;

    BigInteger v1 = 0;
    BigInteger v2 = 2;
    BigInteger vrand = 0;

    /// <summary>
    /// Base gap in seconds before the next prompt, before the showCount share is added.
    /// </summary>
    float looptime = 45f;

    public ADSProfit(float time) : base(time)
    {
    }

    public void ResetTime(bool isPalyADs)
    {
        // showCount is capped at 3, so the gap tops out at 45 + 3*60 = 225 s after a watched ad
        // and 45 + 3*70 = 255 s after a decline; with showCount 1 the gaps are 105 s and 115 s.
        showCount = Mathf.Min(showCount,3);
        if (isPalyADs)
        {
            delayTime = looptime + showCount*60;
        }
        else
        {
            delayTime = looptime + showCount*70;
        }
    }

    public int GetZhuanShiRate()
    {
        return 50;
    }

    void zhuanshiNum(ref int num1,ref int num2)
    {
        int lvl = (int)Game.GameDataManager.PersonLvl;
        // num1 is the person level clamped to 1..3 and num2 is two more, e.g. level 5 gives 3 and
        // 5; the popup shows them as the ZhuanShi range.
        num1 = Mathf.Max(1,lvl);
        num1 = Mathf.Min(3,num1);
        
        num2 = num1 + 2;
    }

    public override bool Run()
    {
        BigInteger money = Game.GameDataManager.GetPersionMoney();
        int plvl = (int)Game.GameDataManager.PersonLvl;
        int temp = plvl / 3;
        // Divisors are mrand1 = max(8, 15 - showCount/2 + level/3) and mrand2 = max(5, 10 -
        // showCount/2 + level/3), so mrand1 always exceeds mrand2 by at least 3 and the
        // Random.Range below is never empty.
        int mrand1 = 15 - showCount/2 + temp;
        mrand1 = Mathf.Max(8,mrand1);

        int mrand2 = 10  - showCount/2+ temp ;
         mrand2 = Mathf.Max(5,mrand2);


        BigInteger mminID = new BigInteger(10000);
        // Money below 10000 is treated as 10000, so a poor player still sees a non-zero offer.
        if(money < mminID)
        {
            money = mminID;
        }
        v1 = money/mrand1;
        v2= money/mrand2;
        // Integer Random.Range excludes mrand1, so the divisor is mrand2..mrand1-1 and vrand, the
        // amount actually paid, lies between v1 and v2. Example: money 10000, level 0 and
        // showCount 0 give mrand1 15, mrand2 10, v1 666, v2 1000 and vrand from 714 to 1000.
        vrand = money/UnityEngine.Random.Range(mrand2, mrand1);


        int knum1 = 0;
        int knum2 = 0;

        zhuanshiNum(ref knum1,ref knum2);

        // Picks one of the event descriptions 6 to 12 at random for the popup text.
        int[] arr = new int[]{6, 7, 8, 9, 10,11,12};
        
        int ran = UnityEngine.Random.Range(0,arr.Length);

        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;                  
        string knumdes = string.Format(LgManager.GetLgById(109),GetZhuanShiRate(),knum1,knum2);              
        string des = string.Format("{0}\n( {1} ~ {2} )\n\n {3}",LgManager.GetEventDes(arr[ran]),GlobaleData.MoneySplit(v1.ToString()),GlobaleData.MoneySplit(v2.ToString()),knumdes);
        info.des = des;
        info.btnTitle[0] = LgManager.GetLgById(108);
        info.isShowClose = true;
        info.IsShowFreeADs = false;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);

        // Incremented on every Run; ResetTime later caps it at 3.
        showCount++;
    
        return true;
    }

    protected  int BoxClick(int type)
    {
        // Button 0 plays an ad and leaves the timer alone until the ad callback; any other button
        // reschedules with the longer decline gap.
        if (type == 0)
        {
           PalyAdsInfo adsinfo = new PalyAdsInfo();
            adsinfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(adsinfo, GameUAPP_Event.playads_randomevent);

            return 1;
        }
        else
        {
            ResetTime(false);
            
            return 0;
        }
    }

    void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            ResetTime(true);

            int knum1 = 0;
            int knum2 = 0;
            zhuanshiNum(ref knum1,ref knum2);

            int knum = 0;
            // There is a 50% chance of ZhuanShi. It is normally knum1, with a 3% roll for knum1 +
            // 1 and, if that fails, a separate 1% roll (value 99 of 0..99) for knum1 + 2. When the
            // first roll fails, knum stays 0 and the log shows x0.
            if(UnityEngine.Random.Range(0,100) < GetZhuanShiRate())
            {
                 knum = knum1;
                if(UnityEngine.Random.Range(0,100) < 3)
                {
                    knum = knum1 + 1;
                }else if(UnityEngine.Random.Range(0,100) == 99)
                {
                    knum = knum1 + 2; 
                }

                Game.GameDataManager.AddZhunShi(knum);
            }
            string first = string.Format(LgManager.GetLgById(110),GlobaleData.MoneySplit(vrand.ToString()));
            string second = string.Format("{0} x{1}",LgManager.GetLgById(7),knum);
            string des = string.Format("{0},{1}",first,second);

            Game.Instance.LogTextUI.Show(des, LogType.LogType_good);

            // The money part is paid on every completed ad, whatever the ZhuanShi roll gave.
            Game.GameDataManager.AddMoney(vrand);
            Game.Instance.PopBox.Hide();

        }

    }
}



//游戏升级事件
public class GameUpgradeTips : GameEvent
{
    PersonalLvl tipslvl;
    BigInteger addmoney;
    public GameUpgradeTips(PersonalLvl lvl,BigInteger money)
    { 
        tipslvl = lvl; 
        delayTime = 0.1f;
        addmoney = money;
    }
    public override bool Run()
    {
          PopBoxInfo info = new PopBoxInfo(string.Empty);
          info.title = LgManager.GetLgById(132);
          info.des = string.Format(LgManager.GetLgById(131),LgManager.GetPersonalLvlStr2((int)tipslvl),GlobaleData.MoneySplit(addmoney.ToString()));
          info.btnTitle[0] = LgManager.GetLgById(9);
          // With no close button, the event ends only through UpgradeTipsBox, and Run repeats on
          // later steps until then.
          info.isShowClose = false;
          info.onClickEvent = UpgradeTipsBox;
          Game.Instance.PopBox.Show(info);
          return true;
    }

    //弹窗回调
    int UpgradeTipsBox(int type)
    {
          IsDone = true;
          return 0;
    }
}
