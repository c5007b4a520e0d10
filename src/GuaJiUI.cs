/*
 * Runs a confirmation popup for leaving the game. A toggle picks between watching an ad first or
 * not, and it sets both the description text and the path taken on confirm. After the ad
 * completes, or at once without one, the choice is recorded, the game is saved, the buttons are
 * hidden, and a 3-2-1-0 countdown ends by quitting the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Security.Cryptography;
using BigInteger2;

public class GuaJiUI:MonoBehaviour,IUIManager
{
    [SerializeField]
    private Text destext;
    [SerializeField]
    private Transform surbtn;
    [SerializeField]
    private Transform closebtn;
    [SerializeField]
    private Toggle isSelAdsNode;
    [SerializeField]
    private Text freeAds;

    public GuaJiUI()
    {
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Hide();
    }

    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }
    /// <summary>
    /// 弹窗显示
    /// </summary>
    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        // The ad option is switched back on each time the popup opens.
        isSelAdsNode.isOn = true;
        UpdateShow();

        // The free-ad count is shown only when IsShowFreeADs allows it.
        bool isshowFree = Game.GameDataManager.IsShowFreeADs();
        if (isshowFree)
        {
            int freeadsnum = Game.GameDataManager.GetFreeADs();
            freeAds.text = string.Format(LgManager.GetLgById(53), freeadsnum);
            freeAds.gameObject.SetActive(true);
        }
        else
        {
            freeAds.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 弹窗隐藏
    /// </summary>
    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 取消确定
    /// </summary>
    public void CloseClick()
    {
        Hide();
    }
    /// <summary>
    /// 确定回调
    /// </summary>
    public void SureClick()
    {
        // With the ad option on, GuaJi runs only from PlayAdsCallBack after the ad finishes; with
        // it off, GuaJi runs at once.
        if (isSelAdsNode.isOn)
        {
            PalyAdsInfo info = new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(info, GameUAPP_Event.playads_monthend);
        }
        else
        {
            GuaJi();
        }
    }

    /// <summary>
    /// 回调
    /// </summary>
    /// <param name="info"></param>
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            GuaJi();
        }
    }

    private void GuaJi()
    {
        // The buttons and toggle are hidden, and the popup is moved in front, so the countdown
        // cannot be confirmed again or closed.
        surbtn.gameObject.SetActive(false);
        closebtn.gameObject.SetActive(false);
        transform.SetAsLastSibling();
        isSelAdsNode.transform.gameObject.SetActive(false);

        // Hiding the toggle does not change isOn, so this still reads the player's choice. Saving
        // happens before the countdown, because the game quits when it ends.
        bool isplayads = isSelAdsNode.isOn;
        Game.GameDataManager.SetIsAdsGuaJi(isplayads);
        Game.GameDataManager.SaveGame();
        StartCoroutine(BeginGuaJI());
    }

    
    private void SetGuaJiDes(int sec)
    {
        destext.text = string.Format(LgManager.GetLgById(56),sec);

    }

    /// <summary>
    /// The toggle's new value is ignored; UpdateShow reads isOn directly.
    /// </summary>
    public void IsSelPlayAds(bool b)
    {
        UpdateShow();
    }
    /// <summary>
    /// Four steps of 1, 1, 1 and 0.1 seconds, about 3.1 seconds in all before quitting.
    /// </summary>
    private IEnumerator BeginGuaJI()
    {
        SetGuaJiDes(3);
        yield return new WaitForSeconds(1f);
        SetGuaJiDes(2);
        yield return new WaitForSeconds(1f);
        SetGuaJiDes(1);
        yield return new WaitForSeconds(1f);
        SetGuaJiDes(0);
        yield return new WaitForSeconds(0.1f);

        GlobaleData.QuitGame();
    }
    private void UpdateShow()
    {
        bool ison = isSelAdsNode.isOn;
        if (ison)
        {
            destext.text = string.Format(LgManager.GetLgById(129));
        }
        else
        {
            destext.text = string.Format(LgManager.GetLgById(130));
        }
    }

}
