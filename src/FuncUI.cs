/*
 * Runs the main shop screen: the header stats, the scrolling list of shelves, the six bottom tab
 * buttons, and popup flows for renaming, upgrading, removing goods, marking a shelf hot, upgrading
 * all shelves at once, claiming relief money and double speed. Init must run first, because every
 * other method uses the child nodes it finds by name. Show then selects tab 0, rebuilds the list
 * and resets the scroll position, and UpdateTime refreshes the parts that change over time. Most
 * actions open the shared PopBox with a callback that branches on the button type it gets back.
 * Ad-gated actions hand a callback to AdsManager that acts only on AdsState_playOk, and
 * curHuoJiaInfo and tempEditName carry the chosen shelf and pending name between those steps.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FuncUI : MonoBehaviour, IUIManager
{

    /// <summary>
    /// These three section roots are filled by Init and stay null until it runs.
    /// </summary>
    Transform topNode;
    Transform downNode;
    Transform uiNode;


    /// <summary>
    /// Header labels, filled by Init from children of the "top" node.
    /// </summary>
    Text personNameText = null;
    Text keliuliangText = null;
    Text totolMoneyText = null;
    Text personLvlText = null;
    Text personShengWangText = null;
    Text personzhuanshiText = null;

    /// <summary>
    /// Number of bottom tab buttons: Init expects children named fun0 to fun5, and ClickFunc has
    /// one branch per index.
    /// </summary>
    const int funSize = 6;
    Button[] funcBtn = null;
    Button jiasuBtn = null;
    /// <summary>
    /// Assigned in the inspector; UpdateYiJianBtn shows it only from PersonalLvl_shengwang upward.
    /// </summary>
    [SerializeField]
    Button yijiansjBtn = null;

    [SerializeField]
    Button buycellBtn = null;

    ScroViewList scroViewList = null;
    ScrollRect uirect;

    /// <summary>
    /// Holds the name typed into InputUI until the rename ad finishes, since PlayAdsCallBack
    /// receives only the ad info.
    /// </summary>
    private string tempEditName;
    /// <summary>
    /// The shelf last clicked in HuoJiaCick; the upgrade, remove and ad callbacks act on whatever
    /// this holds when they fire.
    /// </summary>
    private HuoJiaInfo curHuoJiaInfo = null;

    [SerializeField]
    Button signinbtn;

    /// <summary>
    /// Relief-money button, assigned in the inspector; Init starts its pulse tween, so it must be
    /// set before Init runs.
    /// </summary>
    [SerializeField]
    Button jiujibtn;

    public void UpdateMoney()
    {
        totolMoneyText.text = LgManager.GetKeyValue(LgManager.GetLgById(5),Game.GameDataManager.GetPersionMoneyStr());

        // Relief-button visibility depends on the balance, so it is rechecked whenever money is
        // redrawn.
        UpdateJiuJiJinBtn();
    }

    public void UpdateKeLiuLiang()
    {
        long klLiang = Game.GameDataManager.GetkeLiuLiang(true);

        string moneychange = LgManager.GetKeLiuLiangStr(klLiang);

        int doubelTime = Game.GameDataManager.GetDoubleJiaSuTime();
        // With double-speed time left, only the shown text gets a "2 * " prefix, e.g. "2 * 120";
        // the value read above is unchanged here.
        if (0 < doubelTime)
        {
            moneychange = "2 * " + moneychange;
        }

        keliuliangText.text = LgManager.GetKeyValue(LgManager.GetLgById(101), moneychange);

    
        UpdateJiuJiJinBtn();
    }

    public void UpdateShengWang()
    {
        // String 4 is a two-slot template (label, value) shared by the reputation and the second
        // counter line.
        string ch = LgManager.GetLgById(4);
        personShengWangText.text = string.Format(ch, LgManager.GetLgById(6), Game.GameDataManager.PersonShengWang);

        personzhuanshiText.text = string.Format(ch, LgManager.GetLgById(7), Game.GameDataManager.GetZhunshiNum());
    }

    /// <summary>
    /// Redraws the whole header; action handlers call it after money or level changes.
    /// </summary>
    public void UpdatePersonInfo()
    {
        personNameText.text = Game.GameDataManager.GetPersonalName2();

        personLvlText.text = Game.GameDataManager.GetPersonLvlStr();

        UpdateMoney();

        UpdateShengWang();

        UpdateKeLiuLiang();
    }

    /// <summary>
    /// Every lookup here is by child name, so renaming a child in the prefab makes the matching
    /// Find return null and the chained GetComponent throw.
    /// </summary>
    public void Init()
    {
        topNode = transform.Find("top");
        downNode= transform.Find("down");
        uiNode = transform.Find("ui");

        personNameText = topNode.Find("hotel").GetComponent<Text>();

	    Button editNameBtn = personNameText.transform.Find("editname").GetComponent<Button>();

        totolMoneyText = topNode.Find("totalMoney").GetComponent<Text>();
        keliuliangText = topNode.Find("keliuliang").GetComponent<Text>();
        personLvlText = topNode.Find("level").GetComponent<Text>();
        personShengWangText = topNode.Find("shengwang").GetComponent<Text>();
        personzhuanshiText = topNode.Find("zhuanshi").GetComponent<Text>();

        uirect = uiNode.GetComponent<ScrollRect>();

        funcBtn = new Button[funSize];
        // Collects the tab buttons in index order, so funcBtn[i] is the button whose click
        // corresponds to ClickFunc(i).
        for (int i = 0; i < funSize; ++i)
        {
            Button btn = downNode.Find(string.Format("fun{0}", i)).GetComponent<Button>();
            funcBtn[i] = btn;
        }

        jiasuBtn = topNode.Find("jiasu").GetComponent<Button>();
        // Pulses the double-speed button between its scale and 0.8 in one-second yoyo halves; the
        // huge loop count keeps it running for the life of the screen.
        var t = jiasuBtn.transform.DOScale(0.8f, 1);
        t.SetLoops(999999999, LoopType.Yoyo);

        var t2 = jiujibtn.transform.DOScale(0.7f, 1);
        t2.SetLoops(999999999, LoopType.Yoyo);

        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();

        // After InitInfo, OnUpdateCellInfo fills each visible cell and HuoJiaCick receives cell
        // clicks with a type code.
        scroViewList.InitInfo();
        scroViewList.SpaceRow = 15;
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = HuoJiaCick;

        buycellBtn.onClick.AddListener(BuyCellClick);
    }

    /// <summary>
    /// Shows the purchase choices, one button per entry; a choice opens the activation-code screen
    /// for it.
    /// </summary>
    public void BuyCellClick()
    {
        PopBoxInfo info = new PopBoxInfo(LgManager.GetLgById(64));
        // Builds one button title per PopBoxInfo.btnSize slot by formatting each purchase entry's
        // title with its num.
        for (int i = 0; i < PopBoxInfo.btnSize; i++)
        {
            BuyCellInfo cell = LgManager.GetBuyCellInfo(i);
            info.btnTitle[i] = string.Format(cell.title, cell.num);
        }
        info.onClickEvent = BuyCellBoxClick;
        Game.Instance.PopBox.Show(info);
    }

    /// <summary>
    /// A negative type does nothing. Any other value is the same index used to build the titles, so
    /// the chosen button maps back to the same BuyCellInfo.
    /// </summary>
    int BuyCellBoxClick(int type)
    {
        if (0 <= type)
        {
            Game.Instance.RemoveadsUI.Show(LgManager.GetBuyCellInfo(type), type);
        }
        return 0;
    }

    /// <summary>
    /// Called from Show, UpdateTime and the double-speed ad callback; the child lookups are
    /// repeated on every call.
    /// </summary>
    public void UpdateDoubleJiaSuState()
    {
        Text btnText = jiasuBtn.transform.Find("Text").GetComponent<Text>();
        Text timeText = jiasuBtn.transform.Find("time").GetComponent<Text>();

        Image bgImage = jiasuBtn.transform.Find("Image").GetComponent<Image>();

        int doubelTime = Game.GameDataManager.GetDoubleJiaSuTime();
   
        if (doubelTime <= 0)
        {
            timeText.text = string.Empty;
            btnText.text = LgManager.GetLgById(85);

            // With no bonus time left, the progress ring is emptied.
            bgImage.fillAmount = 0.0f;
        }
        else
        {
            timeText.text = GlobaleData.TimeToStr(doubelTime);
            btnText.text = LgManager.GetLgById(119);

            // Each call advances the ring by 0.05 and restarts it once it passes 1, e.g. 1.0
            // becomes 1.05 and resets to 0, so repeated refreshes make it sweep while the bonus
            // lasts.
            float fill = bgImage.fillAmount +0.05f;

            if (1.0f < fill)
            {
                fill = 0.0f;
            }

            bgImage.fillAmount = fill;
        }
    }

    public void UpdateJiuJiJinBtn()
    {
        BigInteger2.BigInteger money = Game.GameDataManager.GetPersionMoney();
        
        // Above 5000 the button hides; at 5000 or less it shows. GetJiuJiJinMoney also returns
        // 5000, but the two numbers are separate literals.
        if (money > 5000)
        {
            jiujibtn.gameObject.SetActive(false);
        }
        else
        {
            jiujibtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the input box with the current name and registers the (int, string) overload below as
    /// its callback. Method-group conversion picks that overload by the delegate's signature.
    /// </summary>
    public void EditNameClick()
    {
        string orignName = Game.GameDataManager.PersonalName;
        
        Game.Instance.InputUI.Show(orignName);

        Game.Instance.InputUI.clickEvent = EditNameClick;
    }

    /// <summary>
    /// On type 0, the typed name is saved and an ad confirmation popup is shown, returning 1. Any
    /// other type returns 0 and changes nothing.
    /// </summary>
    public int EditNameClick(int type, string newName)
    {
        if (0 == type)
        {
            tempEditName = newName;

            PopBoxInfo info = new PopBoxInfo(string.Empty);

            info.title = string.Empty;
            info.des = LgManager.GetLgById(8);


            info.btnTitle[0] = LgManager.GetLgById(9);

            info.isShowClose = true;
            info.IsShowFreeADs = true;
            info.onClickEvent = EditNamePopBoxClick;

            Game.Instance.PopBox.Show(info);

            return 1;
        }


        return 0;
    }

    /// <summary>
    /// Type 0 starts the rename ad; the actual rename waits for PlayAdsCallBack.
    /// </summary>
    private int EditNamePopBoxClick(int type)
    {
        if (0 ==type)
        {

            PalyAdsInfo palysdinfo = new PalyAdsInfo();
            palysdinfo.palyAdsCallBack = PlayAdsCallBack;

            AdsManager.Instance.PlayAds(palysdinfo,GameUAPP_Event.playads_editname);

            return 1;
        }

       

        return 0;
    }

    void PlayAdsCallBack(PalyAdsInfo info)
    {
        // The rename happens only if the ad reports AdsState_playOk; otherwise the input box stays
        // open with nothing changed.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            // Saves the name, bumps the rename achievement count, closes both popups, then redraws
            // the header so the new name shows.
            Game.GameDataManager.EditPersonName(tempEditName);
            Game.GameDataManager.ChengJiuM.AddEditNameCount();

            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();

            UpdatePersonInfo();
        }
    }

    /// <summary>
    /// Cell actions by type: -1 unlock, 0 upgrade popup, 1 remove goods popup, 2 mark hot, 3 open
    /// the goods manager for this shelf. The cast assumes the list holds only HuoJiaInfo.
    /// </summary>
    void HuoJiaCick(CellDataInfo dataInfo, int type)
    {
        curHuoJiaInfo = (HuoJiaInfo)dataInfo;
        if (-1 == type)
        {
            // After unlocking, the list is rebuilt so the newly opened shelf and the next locked
            // one appear.
            curHuoJiaInfo.UnLockEvent();

            UpdatePersonInfo();
            UpdateDataList();
        }
        else if (0 == type)
        {
            int adsReduceRate = GetAdsReduceRate();

            int cd = curHuoJiaInfo.GetUpGradeCD();

            // Ad upgrade time is the cooldown cut by the reduce rate, truncated to an int: cd 600
            // with rate 90 gives 600 * 10 * 0.01 = 60.
            int adsTime = (int)(cd * (100 - adsReduceRate) * 0.01f);

            // adsTime is already computed, so it uses the cd from GetUpGradeCD even though cd is
            // passed by reference here.
            long updateMoney = curHuoJiaInfo.GetUpGradeCostInfo(ref cd);

            long tempSpace = curHuoJiaInfo.GetSpace();
            long nextSpace = curHuoJiaInfo.GetSpacebyLvl(curHuoJiaInfo.Level + 1);

            PopBoxInfo info = new PopBoxInfo(string.Empty);

            info.title = LgManager.GetLgById(13);
		    // Template 31 receives, in order: name, current space, next-level space, cost, normal
		    // time, reduce percent and ad time.
		    info.des = string.Format(LgManager.GetLgById(31),curHuoJiaInfo.GetName(),tempSpace,nextSpace,GlobaleData.MoneySplit(updateMoney.ToString()),GlobaleData.TimeToStr(cd),
				adsReduceRate,GlobaleData.TimeToStr(adsTime));

            info.btnTitle[0] = LgManager.GetLgById(97);
            info.btnTitle[1] = LgManager.GetLgById(96);

            info.isShowClose = true;
            info.IsShowFreeADs = false;
            info.onClickEvent = HJ_UpgradeBoxCLick;

            Game.Instance.PopBox.Show(info);


        }
        else if (1 == type)
        {
            PopBoxInfo info = new PopBoxInfo(string.Empty);

            info.title = LgManager.GetLgById(30);
			info.des = string.Format(LgManager.GetLgById(29),curHuoJiaInfo.GetName());

            info.btnTitle[0] = LgManager.GetLgById(30);

            info.isShowClose = true;
            info.IsShowFreeADs = false;
            info.onClickEvent = HJ_XiaJiaBoxCLick;

            Game.Instance.PopBox.Show(info);

        }
        else if (2 == type)
        {


            GoodsBigType goodsType= Game.GameDataManager.GetHotHuoJia();

            // The shelf can be marked hot when its type matches the one GetHotHuoJia returns, or
            // when that call returns GoodsBigType_count; anything else shows error string 23.
            if (goodsType == curHuoJiaInfo.HuoJiaType || GoodsBigType.GoodsBigType_count == goodsType)
            {
                string str = string.Format(LgManager.GetLgById(24),curHuoJiaInfo.GetName());
                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);

                curHuoJiaInfo.IsHot = true;

            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(23), LogType.LogType_error);
            }
        }
        else if (3==type)
        {
            Game.Instance.GoodsManagerUI.Show(curHuoJiaInfo);
        }
    }

    /// <summary>
    /// Type 0 plays an ad and upgrades later with the reduced factor; type 1 upgrades right away at
    /// full factor. Only the ad branch returns 1.
    /// </summary>
    int HJ_UpgradeBoxCLick(int type)
    {
        if (0 == type)
        {
            PalyAdsInfo palysdinfo = new PalyAdsInfo();
            palysdinfo.palyAdsCallBack = UpGradePlayAdsCallBack;

            AdsManager.Instance.PlayAds(palysdinfo,GameUAPP_Event.playads_monthend);

            return 1;
        }
        else if (1 == type)
        {
            UpgradeEvent(false,curHuoJiaInfo,false);

        }

        return 0;
    }


    /// <summary>
    /// Confirming removes the goods from curHuoJiaInfo; the list itself is not rebuilt here.
    /// </summary>
    int HJ_XiaJiaBoxCLick(int type)
    {
        if (0 == type)
        {
            curHuoJiaInfo.XiaJia();
        }

        return 0;
    }

    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        HuoJiaInfo info = (HuoJiaInfo)dataInfo;

        Transform isLockNode = cell.transform.Find("Panel");

        // The "Panel" overlay marks a locked shelf: shown when closed, hidden when open.
        isLockNode.gameObject.SetActive(!info.IsOpen);

        if (info.IsOpen)
        {
            Transform content = cell.transform.Find("Image");
            Image image = content.Find("icon").GetComponent<Image>();
            Text lvl = content.Find("lvl").GetComponent<Text>();
            Text name = content.transform.Find("name").GetComponent<Text>();
            Text goodsName = content.transform.Find("goodsname").GetComponent<Text>();
            Text goodsNum = content.transform.Find("goodsnum").GetComponent<Text>();

            Transform funcNode = cell.transform.Find("func");
            Button sjbtn = funcNode.Find("sj").GetComponent<Button>();
            Transform xjbtn = funcNode.Find("xj");
            Transform hotbtn = funcNode.Find("hot");

            Button addgoodsbtn = funcNode.Find("shangjia").GetComponent<Button>();

            Text sjbtnTitle = sjbtn.transform.Find("Text").GetComponent<Text>();
            Text sjbtnTime = sjbtn.transform.Find("time").GetComponent<Text>();

            Transform huoImage = cell.transform.Find("hot");
            huoImage.gameObject.SetActive(info.IsHot);


            //-----------------update Goods Info-------------------
            GoodsSmallType goodsType = GoodsSmallType.GoodsSmallType_count;
            long goodsNumCount = 0;

            info.GetGoodsInfo(ref goodsType, ref goodsNumCount);

            bool isUpgradeing = info.IsUpgradeIng();
            // While upgrading, the button is disabled and shows remaining time. Otherwise it shows
            // the cost and is enabled only when the balance covers it.
            if (isUpgradeing)
            {
                sjbtnTitle.text = LgManager.GetLgById(95);
                GlobaleData.SetBtnState(sjbtn, false);
                GlobaleData.SetTextState(sjbtnTime, BtnState.BtnState_d);

                sjbtnTime.text = GlobaleData.TimeToStr(info.GetUpgradeTime());

                sjbtn.gameObject.SetActive(true);

            }
            else
            {
                // This enable is overridden just below by the affordability check.
                GlobaleData.SetBtnState(sjbtn,true);
                int type = 0;
                long cost = info.GetUpGradeCostInfo(ref type);
                sjbtnTime.text = GlobaleData.MoneySplit(cost.ToString());

                if (Game.GameDataManager.IsEnoughMoney(cost))
                {
                    GlobaleData.SetBtnState(sjbtn, true);
                    GlobaleData.SetTextState(sjbtnTime, BtnState.BtnState_n);
                }
                else
                {
                    GlobaleData.SetBtnState(sjbtn, false);
                    GlobaleData.SetTextState(sjbtnTime, BtnState.BtnState_d);
                }

                sjbtnTitle.text = LgManager.GetLgById(13);
            }

            // An empty shelf shows a red placeholder name and a red 0 over its capacity, e.g.
            // 0/50.
            if (!info.IsHaveGoods())
            {				
				goodsName.text = LgManager.GetKeyValue(LgManager.GetLgById(25),string.Format("<color=red>{0}</color>", LgManager.GetLgById(27)));


                long tempspace = info.GetSpace();

                goodsNum.text = LgManager.GetKeyValue(LgManager.GetLgById(26), string.Format("<color=red>{0}</color>/{1}",0, tempspace));
            }
            else
            {
                goodsName.text = LgManager.GetKeyValue(LgManager.GetLgById(25), LgManager.GetGoodsBaseInfo(goodsType).name);


                long tempspace = info.GetSpace();
                string str = string.Format("{0}/{1}", goodsNumCount, tempspace);
                goodsNum.text = LgManager.GetKeyValue(LgManager.GetLgById(26), str);
            }
    

            sjbtn.gameObject.SetActive(true);

			bool curState = info.IsHaveGoods();

			// Add-goods and the remove/hot pair are mutually exclusive, chosen by whether the
			// shelf holds goods.
			if (!curState)
			{
				addgoodsbtn.gameObject.SetActive (true);
				xjbtn.gameObject.SetActive (false);
				hotbtn.gameObject.SetActive (false);
			}
			else
			{
				addgoodsbtn.gameObject.SetActive (false);
				xjbtn.gameObject.SetActive (true);
				hotbtn.gameObject.SetActive (true);
			}

            // The icon is loaded from Resources on every refresh; a missing path yields a null
            // sprite.
            Sprite sprite = Resources.Load(info.GetIconFile(), typeof(Sprite)) as Sprite;
            image.sprite = sprite;

            lvl.text = "lvl." + info.Level;
            name.text = info.GetName();
        }
        else
        {
            // Locked shelf: shows the unlock price, enabled only when affordable.
            Button unlockbtn = isLockNode.Find("unlock").GetComponent<Button>();

            Text unlockTitle = unlockbtn.transform.Find("Text").GetComponent<Text>();
            Text unlockMoney = unlockbtn.transform.Find("money").GetComponent<Text>();

            long cost = info.GetUnLockMoney();

            unlockTitle.text = string.Format(LgManager.GetLgById(11), info.GetName());
            unlockMoney.text = GlobaleData.MoneySplit(cost.ToString());
            
            if (Game.GameDataManager.IsEnoughMoney(cost))
            {
                GlobaleData.SetBtnState(unlockbtn, true);
                GlobaleData.SetTextState(unlockMoney, BtnState.BtnState_n);
            }
            else
            {
                GlobaleData.SetBtnState(unlockbtn, false);
                GlobaleData.SetTextState(unlockMoney, BtnState.BtnState_d);
            }


        }

    }

    /// <summary>
    /// Fixed 90 percent. It is used for the popup texts and, in UpgradeEvent, as the factor (100 -
    /// 90) * 0.01 = 0.1.
    /// </summary>
    public int GetAdsReduceRate()
    {
        return 90;
    }

    public void UpGradePlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            UpgradeEvent(true,curHuoJiaInfo,false);
        }
    }

    /// <summary>
    /// Locked or already-upgrading shelves are skipped silently, which lets YiJianEvent pass in
    /// every open shelf.
    /// </summary>
    void UpgradeEvent(bool isPlayAds , HuoJiaInfo dateinfo, bool isYiJian)
    {
        if (!dateinfo.IsOpen || dateinfo.IsUpgradeIng())
        {
            return;
        }

        // The popup closes before the money check, so it also closes when the upgrade is refused.
        Game.Instance.PopBox.Hide();


        int type = 0;
        float adstate = 1.0f;

        if (isPlayAds)
        {
            // The ad path gives adstate 0.1 and the normal path keeps 1.0. This is the same factor
            // used for adsTime in the popup.
            adstate = (100 - GetAdsReduceRate())* 0.01f;
        }


        long cost = dateinfo.GetUpGradeCostInfo(ref type);
        if (Game.GameDataManager.IsEnoughMoney(cost))
        {
         
            BigInteger2.BigInteger updateInteger = new BigInteger2.BigInteger(cost);

            // The upgrade starts only if the deduction reports success; the header and list are
            // redrawn either way.
            bool ret = Game.GameDataManager.DeductMoney(updateInteger);
            if (ret)
            {
                dateinfo.BeginUpgrade(adstate);

            }

            UpdatePersonInfo();
            UpdateDataList();
        }
        else
        {
            // The one-tap path suppresses the "not enough money" message, so a batch does not show
            // one per shelf.
            if (!isYiJian)
            {
                string str = LgManager.GetLgById(35);
                Game.Instance.LogTextUI.Show(str, LogType.LogType_error);
            }
        }

    }


    /// <summary>
    /// Lists every open shelf up to and including the first locked one, then stops. For example,
    /// open, open, locked, locked gives three cells, and any open shelf after the first locked one
    /// is not shown.
    /// </summary>
    public void UpdateDataList()
    {
        List<CellDataInfo> fulllist;
        Game.GameDataManager.GetHuoJiaInfoList(out fulllist);

        int count = fulllist.Count;

        List<CellDataInfo> outList= new List<CellDataInfo>();

        for (int i = 0; i < count; i++)
        {
            HuoJiaInfo info = (HuoJiaInfo) fulllist[i];

            if (!info.IsOpen)
            {
                outList.Add(info);

                break;
            }
            else
            {
                outList.Add(info);
            }
        }

        scroViewList.UpdateShow(outList,false);
    }

    /// <summary>
    /// Highlights tab 0, rebuilds the list, scrolls to normalized (0,0), the bottom-left of the
    /// ScrollRect, then refreshes the double-speed button.
    /// </summary>
    public void Show()
    {
        transform.gameObject.SetActive(true);

        UpdateFunState(0);

        UpdateDataList();

        uirect.normalizedPosition = new Vector2(0,0);

        UpdateDoubleJiaSuState();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Refreshes everything that changes with time or state: the double-speed ring, the header,
    /// sign-in and one-tap visibility.
    /// </summary>
    public void UpdateTime()
    {
        UpdateDoubleJiaSuState();

        UpdatePersonInfo();

        UpdateSignInBtn();

        UpdateYiJianBtn();
    }

	public void UpdateSignInBtn()
	{
        signinbtn.gameObject.SetActive(Game.GameDataManager.IsCanSignIn());
	}

    #region 一键升级
    public void UpdateYiJianBtn()
    {
        PersonalLvl lvlID = Game.GameDataManager.PersonLvl;
        // Relies on enum order: every level at or after PersonalLvl_shengwang shows the button.
        if (PersonalLvl.PersonalLvl_shengwang <= lvlID)
        {
            yijiansjBtn.gameObject.SetActive(true);
        }
        else
        {
            yijiansjBtn.gameObject.SetActive(false);
        }
    }

    public void YiJianClick()
    {
        int adsReduceRate = GetAdsReduceRate();

        PopBoxInfo info = new PopBoxInfo(string.Empty);

        info.title = LgManager.GetLgById(122);
        // Template 123 shows the same reduce percent that the ad path applies.
        info.des = string.Format(LgManager.GetLgById(123), adsReduceRate);


        info.btnTitle[0] = LgManager.GetLgById(97);
        info.btnTitle[1] = LgManager.GetLgById(96);

        info.isShowClose = true;
        info.onClickEvent = YiJianBoxCLick;

        Game.Instance.PopBox.Show(info);
    }

    public int YiJianBoxCLick(int type)
    {
        // Type 0 goes through an ad and YiJianPlayAdsCallBack; type 1 upgrades immediately. Both
        // branches return 0.
        if (0 == type)
        {// 广告升级
            PalyAdsInfo palysdinfo = new PalyAdsInfo();
            palysdinfo.palyAdsCallBack = YiJianPlayAdsCallBack;

            AdsManager.Instance.PlayAds(palysdinfo, GameUAPP_Event.playads_monthend);
        }
        else if (1 == type)
        {// 正常升级
            YiJianEvent(false);
        }

        return 0;
    }

    void YiJianPlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            YiJianEvent(true);
        }
    }

    /// <summary>
    /// Calls UpgradeEvent on each open shelf in list order, and each call checks the balance
    /// separately, so earlier shelves are funded first. The ad flag applies the reduced factor to
    /// all of them.
    /// </summary>
    void YiJianEvent(bool isAds)
    {
        List<CellDataInfo> fulllist;
        Game.GameDataManager.GetHuoJiaInfoList(out fulllist);
        int count = fulllist.Count;
        for (int i = 0; i < count; i++)
        {
            HuoJiaInfo info = (HuoJiaInfo)fulllist[i];

            if (info.IsOpen)
            {
                UpgradeEvent(isAds, info, true);
            }
        }

        // Closes the popup and redraws once more, even if no shelf could be upgraded.
        Game.Instance.PopBox.Hide();
        
        UpdatePersonInfo();
        UpdateDataList();
    }

    #endregion

    #region 签到事件

    /// <summary>
    /// 签到按钮
    /// </summary>
    public void SignInClick()
    {
        Game.Instance.SignInUI.Show();
    }

    #endregion

	#region 其他

	public void OtherClick() {
		Game.Instance.OtherUI.Show();
	}

    #endregion


    #region 挂机任务
    public void GuaJiClick()
    {
        Game.Instance.GuaJiUI.Show();
    }

    #endregion

    /// <summary>
    /// 仓库
    /// </summary>
    public void CangKuClick()
    {
        Game.Instance.GoodsManagerUI.Show(null);
    }

 



    #region 破产赠送事件

    /// <summary>
    /// 破产赠送金额
    /// </summary>
    /// <returns></returns>
    public long GetJiuJiJinMoney()
    {

        // Fixed relief amount; it matches the 5000 threshold in UpdateJiuJiJinBtn only by value.
        return 5000;
    }

    /// <summary>
    /// 领取金额click
    /// </summary>
    public void AddJiuJJinClick()
    {
        long srcmoney = GetJiuJiJinMoney();
        // The number of claims so far is shown in the popup text.
        int allCount = Game.GameDataManager.GetJiuJijinCount();

        PopBoxInfo info = new PopBoxInfo(string.Empty);

        info.title = LgManager.GetLgById(99);
        info.des = string.Format(LgManager.GetLgById(98), GlobaleData.MoneySplit(srcmoney.ToString()),allCount);


        info.btnTitle[0] = LgManager.GetLgById(100);

        info.isShowClose = true;
        info.onClickEvent = JiuJiJinBoxClick;

        Game.Instance.PopBox.Show(info);
    }

    public int JiuJiJinBoxClick(int type)
    {
        if (0 == type)
        {
            PalyAdsInfo palysdinfo = new PalyAdsInfo();
            palysdinfo.palyAdsCallBack = JiuJiJinPlayAdsCallBack;

            AdsManager.Instance.PlayAds(palysdinfo, GameUAPP_Event.playads_monthend);

            return 1;
        }

        return 0;
    }

    void JiuJiJinPlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            // This check runs before the money is added; UpdatePersonInfo below reaches
            // UpdateJiuJiJinBtn again through UpdateMoney with the new balance.
            UpdateJiuJiJinBtn();
            Game.GameDataManager.AddMoney(GetJiuJiJinMoney());
            Game.GameDataManager.AddJiuJijinCount();

            Game.Instance.PopBox.Hide();
            UpdatePersonInfo();
        }
    }
    #endregion


    #region 新手快速发展
    public void DoubleJiaSuClick()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);

        info.title = LgManager.GetLgById(85);
        info.des = LgManager.GetLgById(118);

        info.btnTitle[0] = LgManager.GetLgById(9);

        info.isShowClose = true;
        info.onClickEvent = DoubleJiaSuBox;

        Game.Instance.PopBox.Show(info);
    }

    int DoubleJiaSuBox(int type)
    {
        if (0 == type)
        {
            PalyAdsInfo palysdinfo = new PalyAdsInfo();
            palysdinfo.palyAdsCallBack = DoubleJiaSuPlayAdsCallBack;

            AdsManager.Instance.PlayAds(palysdinfo, GameUAPP_Event.playads_monthend);
            return 1;
        }

        return 0;
    }

    void DoubleJiaSuPlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            // This runs before DoubleJiaSuTimeEvent, so the button shows the new bonus on the next
            // UpdateTime or Show.
            UpdateDoubleJiaSuState();

            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();

            Game.GameDataManager.DoubleJiaSuTimeEvent();

            // Redraws the header, where UpdateKeLiuLiang adds the "2 * " prefix once bonus time
            // exists.
            UpdatePersonInfo();
        }
    }

    int showIndex = 0;
    /// <summary>
    /// Highlights only the button at index. An index outside 0 to 5 leaves all six unhighlighted.
    /// </summary>
    void UpdateFunState(int index)
    {
        showIndex = index;
        for (int i = 0; i < funSize; ++i)
        {
            Button btn = funcBtn[i];

            if (showIndex == i)
            {
                GlobaleData.SetBtnSelState(btn,true);
            }
            else
            {
                GlobaleData.SetBtnSelState(btn, false);
            }
        }
    }

    /// <summary>
    /// Maps tab indexes 0 to 5 to game states; any other value only clears the highlight.
    /// </summary>
    public void ClickFunc(int type)
    {
        UpdateFunState(type);

        if (0 == type)
        {
            Game.Instance.SetGameState(GameState.GameState_funcUI);
        }
        else if (1 == type)
        {
            Game.Instance.SetGameState(GameState.GameState_JiuHuiUI);
        }
        else if (2 == type)
        {
            Game.Instance.SetGameState(GameState.GameState_zichanUI);
        }
        else if (3 == type)
        {
            Game.Instance.SetGameState(GameState.GameState_targetUI);
        }
        else if (4 == type)
        {
            Game.Instance.SetGameState(GameState.GameState_chengJiuUI);
        }
        else if (5 == type)
        {
            Game.Instance.SetGameState(GameState.GameState_settUI);
        }
    }

    #endregion
}
