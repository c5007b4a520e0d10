/*
 * Daily sign-in popup that grants money. When the ad toggle is on, it also grants extra rewards
 * through AddZhunShi and AddDoubleJiaSuTimeEvent, after an ad finishes. Show opens the panel only
 * when the data manager allows signing in; it then turns the ad toggle on and calls UpdateShow,
 * which computes the reward amounts from the player's level and fills the labels. SureClick either
 * plays an ad and signs in from its callback, or signs in directly. SignInClick pays out the
 * amounts that UpdateShow last computed, marks the day as signed and hides the panel.
 */
using BigInteger2;
using UnityEngine;
using UnityEngine.UI;

public class SignInUI : MonoBehaviour,IUIManager
{
    BigInteger signMoney = new BigInteger(1000);
    int zhuanshinum = 3;
    /// <summary>
    /// UpdateShow recomputes doubletime. adsrate multiplies the money reward when the ad toggle is
    /// on.
    /// </summary>
    int doubletime = 120;
    int adsrate = 5;

    [SerializeField]
    private Transform moenyNode;
    [SerializeField]
    private Transform zhuanshiNode;
    [SerializeField]
    private Transform doubleTimeNode;
    [SerializeField]
    private Toggle isSelAdsNode;
    [SerializeField]
    private Text freeAds;
    public void Init()
    {
        Hide();
    }

    public void Show()
    {
        if(!Game.GameDataManager.IsCanSignIn())
        {
            return;
        }
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        isSelAdsNode.isOn = true;
        UpdateShow();

        
        bool b = Game.GameDataManager.IsShowFreeADs();
        if (b)
        {
            int num = Game.GameDataManager.GetFreeADs();
            freeAds.text = string.Format(LgManager.GetLgById(53), num);
            freeAds.gameObject.SetActive(true);
        }
        else
        {
            freeAds.gameObject.SetActive(false);
        }
        
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        Hide();
    }

    public void SureClick()
    {
        if (isSelAdsNode.isOn)
        {
            var info = new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack;

            AdsManager.Instance.PlayAds(info, GameUAPP_Event.playads_monthend);
        }
        else
        {
            SignInClick();
        }
    }

    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        // Any other ad outcome leaves the panel open and grants nothing.
        if (info.asdState == AdsState.AdsState_playOk)
        {

            SignInClick();
        }
    }
    
    private void SignInClick()
    {
        // Reads the toggle again instead of tracking which path led here, so the extra rewards
        // follow the toggle's current state.
        if (isSelAdsNode.isOn)
        {
            Game.GameDataManager.AddZhunShi(zhuanshinum);
            Game.GameDataManager.AddDoubleJiaSuTimeEvent(doubletime);

            Game.Instance.LogTextUI.Show(LgManager.GetLgById(55), LogType.LogType_good);
        }
        else
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(54), LogType.LogType_good);
        }

        Game.GameDataManager.AddMoney(signMoney);
        Game.GameDataManager.SetSignInDay(true);
        Hide();
    }

    public void IsSelPlayAds(bool b)
    {
        UpdateShow();
    }

    public bool IsShowIng()
    {
        return transform.gameObject.activeSelf;
    }

    private void UpdateShow()
    {
        int curlvl = (int)Game.GameDataManager.PersonLvl;
        TargetInfo targetInfo = Game.GameDataManager.GetTargetInfo(curlvl);

        // The divisor is 48 minus the level, clamped to at least 35. Level 5 gives 43; level 20
        // gives 28, which becomes 35. The share therefore grows with level until level 13 and
        // stays at the 35 divisor after that.
        int ythmonth = 48 - curlvl;
        ythmonth = Mathf.Max(35, ythmonth);
        signMoney = targetInfo.needMoney / ythmonth;
        bool isselads = isSelAdsNode.isOn;
        // Level 2 gives 60 * (2*5 + 5) = 900 for the doubling duration.
        doubletime = 60 * (curlvl * 5 + 5);
        Text signmoneytext = moenyNode.Find("text").GetComponent<Text>();
        if (isselads)
        {
            zhuanshiNode.gameObject.SetActive(true);
            doubleTimeNode.gameObject.SetActive(true);
            // With adsrate 5, a base share of 2000 is shown and granted as 10000.
            signMoney *= adsrate;

            string signmoneystr = GlobaleData.MoneySplit(signMoney.ToString());
            signmoneytext.text = signmoneystr;
            Text zhuanshitext = zhuanshiNode.Find("text").GetComponent<Text>();
            zhuanshitext.text = zhuanshinum.ToString();
            Text doubletext = doubleTimeNode.Find("text").GetComponent<Text>();
            doubletext.text = GlobaleData.TimeToStr(doubletime);
        }
        else
        {
            zhuanshiNode.gameObject.SetActive(false);
            doubleTimeNode.gameObject.SetActive(false);
            string signmoneystr = GlobaleData.MoneySplit(signMoney.ToString());
            signmoneytext.text = signmoneystr;
        }
    }

}
