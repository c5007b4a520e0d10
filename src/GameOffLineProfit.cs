/*
 * Startup event that shows the offline earnings. Run fills a PopBox with
 * GameDataManager.OffLineProfit, worded differently when IsAdsGuaJi_Temp is set, and the first
 * button plays an ad whose successful completion pays the profit. Any other button ends the event
 * without payment.
 */
using BigInteger2;
using UnityEngine;

public class GameOffLineProfit : GameEvent
{
	public GameOffLineProfit()
    {

    }
    //离线收益弹窗
    public override bool Run()
    {
           bool isBgJS = Game.GameDataManager.IsAdsGuaJi_Temp;
           PopBoxInfo info = new PopBoxInfo(string.Empty);
           info.title = LgManager.GetLgById(90);
           string numstr = Game.GameDataManager.OffLineProfit.ToString();
           // With IsAdsGuaJi_Temp set, the text also carries AutoGoodsSJCount and AutoGoodsNum
           // alongside the amount.
           if (isBgJS)
           {
              info.des = string.Format(LgManager.GetLgById(91), Game.GameDataManager.AutoGoodsSJCount, Game.GameDataManager.AutoGoodsNum, GlobaleData.MoneySplit(numstr));
           }
           else
           {
              info.des = string.Format(LgManager.GetLgById(89),GlobaleData.MoneySplit(numstr));
           }
           
           Debug.Log(info.des);
           
           info.btnTitle[0] = LgManager.GetLgById(92);
         
           info.isShowClose = true;
           info.IsShowFreeADs = true;
           info.onClickEvent = OffLineRevenueBox;
           Game.Instance.PopBox.Show(info);
           return true;
    }

    //弹窗回调
    int OffLineRevenueBox(int type)
    {
        // Button 0 starts the ad and leaves the event running; any other type finishes it with
        // nothing paid.
        if (type == 0)
        {
            PalyAdsInfo adsinfo = new PalyAdsInfo();
            adsinfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(adsinfo, GameUAPP_Event.playads_monthend);

            return 1;
        }
        else
        {
            IsDone = true;
            return 0;
        }

    }

    void PlayAdsCallBack(PalyAdsInfo info)
    {
        // Only a finished ad pays out. On any other ad state IsDone stays false, so the event runs
        // again on a later step and the popup is shown again.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            IsDone = true;
            
            Game.GameDataManager.AddMoney(Game.GameDataManager.OffLineProfit);
            Game.Instance.PopBox.Hide();
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(93),LogType.LogType_good);
        }
    }
}
