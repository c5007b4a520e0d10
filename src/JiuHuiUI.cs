/*
 * Drives a panel that shows the player's PersonShengWang value and profit-rate bonus and lets them
 * start a timed event paid in money, at full duration or, after watching an ad, at a shortened
 * one. While the panel is active, Update re-runs UpdateInfo about every 0.1 seconds. UpdateInfo
 * switches the panel between a countdown view while the event runs and a cost view whose button is
 * enabled or disabled by available money. JiuHuiClick opens the shared PopBox with JiuHuiBoxClick
 * as its button handler: button 0 goes through AdsManager to PlayAdsCallBack, and button 1 starts
 * the event directly. Both paths call BeginJiuHuiEvent, then deduct GetJiuHuiCost, then refresh
 * the panel.
 */
using BigInteger2;
using UnityEngine;
using UnityEngine.UI;


public class JiuHuiUI : MonoBehaviour , IUIManager
{
    [SerializeField]
    private Text swtext;

    [SerializeField]
    private Text swbufftext;

    [SerializeField]
    private Button jiuhuibtn;

    [SerializeField]
    private Text jiuhuiTitle;

    [SerializeField]
    private Text jiuhuicostText;

    [SerializeField]
    private Text resultText;


    /// <summary>
    /// Seconds accumulated since the last refresh; Show resets it and Update compares it with 0.1.
    /// </summary>
    private float stepinfo;//定时刷新状态信息

    public void Init( )
    {
    }

    
    private void UpdateInfo()
    {
        int shengWang = Game.GameDataManager.PersonShengWang;
        swtext.text = string.Format( LgManager.GetLgById( 111 ) ,shengWang);
        // The rate comes back as a fraction and is scaled to percent, e.g. 0.125 becomes 12.5 and
        // prints as "12.50%" through the "F2" format.
        float rate = Game.GameDataManager.GetSWAddProfitRate() * 100.0f;
      
        string strRate = string.Format("{0}%" , rate.ToString("F2"));
        swbufftext.text = string.Format( LgManager.GetLgById( 62 ) , strRate);

        //当前状态
        int curTime = Game.GameDataManager.GetJiuHuiTime();
        // A positive remaining time means the event is running: the button is disabled, the cost
        // text becomes a countdown and the result line is cleared.
        if(0 < curTime )
        {
            GlobaleData.SetBtnState(jiuhuibtn,false);
            GlobaleData.SetTextState(jiuhuiTitle,BtnState.BtnState_d);
            GlobaleData.SetTextState(jiuhuicostText,BtnState.BtnState_d);
            jiuhuiTitle.text = LgManager.GetLgById( 113 );
            jiuhuicostText.text = GlobaleData.TimeToStr(curTime);
            resultText.text = string.Empty;
        }
        else
        {
            // With no event running, the button and both texts are enabled only when current money
            // covers the cost, so the button cannot start an event the player cannot pay for.
            BigInteger cost = Game.GameDataManager.GetJiuHuiCost();
            if( Game.GameDataManager.IsEnoughMoney(cost))
            {
                GlobaleData.SetBtnState(jiuhuibtn,true);
                GlobaleData.SetTextState(jiuhuiTitle,BtnState.BtnState_n);
                GlobaleData.SetTextState(jiuhuicostText,BtnState.BtnState_n);
            }else{
                GlobaleData.SetBtnState(jiuhuibtn,false);
                GlobaleData.SetTextState(jiuhuiTitle,BtnState.BtnState_d);
                GlobaleData.SetTextState(jiuhuicostText,BtnState.BtnState_d);
            }
            jiuhuiTitle.text = LgManager.GetLgById( 112 );
            jiuhuicostText.text = GlobaleData.MoneySplit(Game.GameDataManager.GetJiuHuiCost().ToString());

            // The amount gained by the last event is shown only when positive; zero or less clears
            // the line.
            int lastGetSW = Game.GameDataManager.GetLastTimeJiuSW();
            if(0 < lastGetSW)
            { 
                resultText.text = string.Format( LgManager.GetLgById( 114 ) ,lastGetSW);
            }
            else
            {
                resultText.text = string.Empty;
            }
        }
    }

    public void Show()
    {
        // Resetting the timer and calling UpdateInfo right away means the panel is correct on the
        // first visible frame, not 0.1 seconds later.
        stepinfo = 0.0f;
        this.transform.gameObject.SetActive(true);
        UpdateInfo();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    //加速比列
    public int GetAdsReduceTimeRate()
    {
        // Percentage of the full duration removed on the ad path; at 90 the ad-started event lasts
        // 10% of the normal time.
        int ret = 90;

        return ret;
    }


    public void JiuHuiClick()
    {
        BigInteger cost =  Game.GameDataManager.GetJiuHuiCost();
        int needTime = Game.GameDataManager.GetJiuHuiNeedTime();//单位秒    
        // With too little money the click does nothing; UpdateInfo normally keeps the button
        // disabled in that case anyway.
        if( Game.GameDataManager.IsEnoughMoney(cost))
        {
            //计算可以使用的时间
            int timerate = GetAdsReduceTimeRate();  
            // Example: needTime 3600 gives 3600 - 3600*90*0.01 = 360 seconds; the cast truncates
            // any fraction.
            int reducetime =  (int)(needTime - needTime*timerate*0.01f);

            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = string.Empty;
            // The description is filled with the formatted cost, the full duration, the rate and
            // the shortened duration, in that order.
            info.des = string.Format( LgManager.GetLgById( 115 ) ,  GlobaleData.MoneySplit(cost.ToString()) , GlobaleData.TimeToStr(needTime) , timerate , GlobaleData.TimeToStr(reducetime));
   
            // Slot 0 is the ad path and slot 1 the direct path; the slot index is the type
            // JiuHuiBoxClick receives. The third slot stays empty, so PopBox hides it.
            info.btnTitle[0] = LgManager.GetLgById( 117 );
            info.btnTitle[1] = LgManager.GetLgById( 116 );

            info.isShowClose = true;
            // Asks PopBox to show the free-ad count line, which it does only if game data also
            // allows it.
            info.IsShowFreeADs = true;
            info.onClickEvent = JiuHuiBoxClick;
            Game.Instance.PopBox.Show(info);
        }
    }

    private int JiuHuiBoxClick(int type)
    {
        if( type == 0 )
        {
            //观看广告 
            PalyAdsInfo playAdsInfo = new PalyAdsInfo();
            playAdsInfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(playAdsInfo , GameUAPP_Event.playads_monthend);
            // A nonzero return stops PopBox.BtnClickEvent from hiding the box while the ad plays;
            // PlayAdsCallBack hides it after a successful play.
            return 1;
        }
        else if( type == 1 )
        {
            // A factor of 1.0 starts the event at its full duration. The cost is paid as on the ad
            // path.
            Game.GameDataManager.BeginJiuHuiEvent(1.0f);
            Game.GameDataManager.AddMoney(-Game.GameDataManager.GetJiuHuiCost());
            UpdateInfo();
        }

        // Returning 0 lets PopBox close itself after the direct path or any other button index.
        return 0;
    }

    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        // For any other ad state the box stays open, no event starts and nothing is charged.
        if( info.asdState ==  AdsState.AdsState_playOk )
        {//播放成功
            Game.Instance.PopBox.Hide();

            int timerate = GetAdsReduceTimeRate(); 
            // (100 - 90) * 0.01 = 0.1, the same shortening shown as the reduced time in the box.
            float percent = (100-timerate)*0.01f;
            Game.GameDataManager.BeginJiuHuiEvent(percent);

            //扣钱
            BigInteger cost =  Game.GameDataManager.GetJiuHuiCost();
            Game.GameDataManager.AddMoney(-cost);

            UpdateInfo();
        }
    }
    void Update()
    {
       if(this.transform.gameObject.activeSelf  )
       {
           // Once more than 0.1 seconds have built up, the counter resets and the panel refreshes;
           // that frame adds no deltaTime.
           if( 0.1f < stepinfo )
           {
                stepinfo = 0.0f;
                UpdateInfo();
           }
           else
           {
               stepinfo += Time.deltaTime ;
           }
       }


    }
}
