/*
 * Drives the goods and shelf panel: Init binds the function buttons, category toggles and a
 * scrolling list, and routes that list's cell drawing and clicks back into this class. curFuncType
 * holds the mode (0 or 1). It decides which goods are listed (everything in the chosen category,
 * or only unlocked goods with stock) and what a cell click does: unlock, start or rush a restock,
 * move stock onto a chosen shelf, or discard stock. Each action opens the shared PopBox with
 * callbacks that act on curgoodsInfo, the goods of the latest click. After every change UpdateList
 * redraws the list and both counters, and Update also redraws it every few frames while the panel
 * is visible.
 */
using System;
using System.Collections.Generic;
using BigInteger2;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 货架UI
/// </summary>
public class GoodsManagerUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text nodataText;

    /// <summary>
    /// 滚动列表
    /// </summary>
    private ScroViewList scroViewList;
    /// <summary>
    /// 功能按钮根节点
    /// </summary>
    [SerializeField]
    private RectTransform funcRootNode;
    /// <summary>
    /// 货架分类节点
    /// </summary>
    [SerializeField]
    private RectTransform classesRootNode;
    /// <summary>
    /// 货架列表的预制体
    /// </summary>
    [SerializeField]
    private ScroViewCell cellPrefab;

    /// <summary>
    /// Warehouse space label, written by UpdateCKSpaceText as "label:used/total".
    /// </summary>
    [SerializeField]
    private Text ckSpaceText;
    /// <summary>
    /// Restock queue label, written by UpdateJHDuiLieText as "label:current/max".
    /// </summary>
    [SerializeField]
    private Text jhDuiLieText;


    /// <summary>
    /// Shown only when the filtered goods list built by GetCurSelGoodsList is empty.
    /// </summary>
    [SerializeField]
    private Text noDataText;

    /// <summary>
    /// Buttons found as children "f0" and "f1"; each index equals the curFuncType value it selects,
    /// and SetFuncState highlights the one that matches.
    /// </summary>
    private Button[] funcbtn;
    /// <summary>
    /// toggleall stands for curGoodsType -1 (all categories), and classesTogglelist[i] stands for
    /// category i; ToggleClick keeps exactly one of them on.
    /// </summary>
    private Toggle toggleall;
    private Toggle[] classesTogglelist;
    /// <summary>
    /// 商家模块
    /// </summary>
    [SerializeField]
    private Transform planeNode0;
    /// <summary>
    /// Filled by Show(HuoJiaInfo) with the name of the shelf being stocked.
    /// </summary>
    [SerializeField]
    private Text shangjiaDesText;
    /// <summary>
    /// 按钮列表
    /// </summary>
    private Button[] listTitles;
    /// <summary>
    /// 当前功能
    /// 0.看货架
    /// 1.进货
    /// </summary>
    private int curFuncType = 0;
    /// <summary>
    /// 当前分类
    /// </summary>
    private int curGoodsType = -1;

    /// <summary>
    /// 当前货物
    /// </summary>
    private GoodsInfo curgoodsInfo;
    /// <summary>
    /// 当前货架
    /// </summary>
    private HuoJiaInfo curhuojiainfo;

    /// <summary>
    /// Frame counter for the forced refresh in Update: it grows by 0.03 per frame and triggers once
    /// it exceeds 0.1, so 0.03, 0.06, 0.09, 0.12 and then a refresh on the fifth frame; Show resets
    /// it to 0.
    /// </summary>
    private float updateStep = 0;
    public GoodsManagerUI()
    {

    }

    /// <summary>
    /// Must run before any Show, click or toggle handler, because it fills funcbtn, the toggle
    /// arrays and scroViewList, which those handlers use without null checks; it ends by hiding the
    /// panel.
    /// </summary>
    public void Init()
    {
        // Two buttons, one for each value of curFuncType (0 and 1).
        int count = 2;
        funcbtn = new Button[count];

        //功能
        for (int i = 0; i < count; i++)
        {
            string nodename = string.Format("f{0}", i);
            Button btn = funcRootNode.Find(nodename).GetComponent<Button>();
            funcbtn[i] = btn;
        }

        // Fixed number of goods categories; classesTogglelist always gets this many slots, indexed
        // by GoodsBigType value.
        int typecount = 5;
        //分类节点
        Transform trans_alltoggle = classesRootNode.Find("t_all").Find("t");
        toggleall = trans_alltoggle.GetComponent<Toggle>();
        Text t_all_text = toggleall.transform.Find("Label").GetComponent<Text>();
        t_all_text.text = LgManager.GetLgById(17);

        //分类列表
        classesTogglelist = new Toggle[typecount];
        // childCount is only an upper bound. The loop stops at the first missing "tN", so category
        // nodes must be named consecutively from t0. Nodes t0..t4 are bound and labelled, and any
        // t5 or higher is hidden.
        int childCount = classesRootNode.childCount;
        for (int i = 0; i < childCount; i++)
        {
            string nodename = string.Format("t{0}", i);
            Transform it = classesRootNode.Find(nodename);
            if (it == null)
            {
                break;
            }

            Toggle toggle = it.Find("t").GetComponent<Toggle>();

            if (i < typecount)
            {
                classesTogglelist[i] = toggle;
                Text it_text = toggle.transform.Find("Label").GetComponent<Text>();
                // The loop index is cast straight to GoodsBigType, so toggle i must match enum
                // value i for the label and for the curGoodsType that ToggleClick later uses.
                it_text.text = LgManager.GetHuoJiaName((GoodsBigType)i);
                toggle.transform.gameObject.SetActive(true);
            }
            else
            {
                toggle.transform.gameObject.SetActive(false);
            }
        }

        //滚动
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        // InitInfo runs before the spacing and delegates are set. OnUpdateCellInfo then fills each
        // cell as it is shown, and GoodsCick receives cell clicks, with type -1 meaning the unlock
        // button.
        scroViewList.InitInfo();
        scroViewList.SpaceRow = 10;
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = GoodsCick;

        Hide();
    }
    /// <summary>
    /// 货物点击处理
    /// </summary>
    /// <param name="dataInfo"></param>
    /// <param name="type">-1=开锁</param>
    private void GoodsCick(CellDataInfo dataInfo, int type)
    {
        Debug.Log("GoodsCick");
        // Stored for the popup callbacks, which run later and read this field instead of receiving
        // the goods.
        this.curgoodsInfo = (GoodsInfo)dataInfo;

        // Unlock path: the unlock cost is charged first, and the goods unlock only if DeductMoney
        // succeeds. It returns before the mode checks, so unlocking behaves the same in both
        // modes.
        if (type == -1)//解锁
        {
            long gold = this.curgoodsInfo.GetUnLockCost();
            if (Game.GameDataManager.DeductMoney(gold))
            {
                this.curgoodsInfo.UnLockGoods();
                // false keeps the current scroll position while the unlocked row is redrawn.
                UpdateList(false);
                string str = string.Format(LgManager.GetLgById(11), this.curgoodsInfo.GetName());
                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(35), LogType.LogType_error);
            }
            return;
        }

        // Mode 0: plain clicks on locked goods are ignored, because only the unlock button acts on
        // them.
        if (this.curFuncType == 0)//货架商品点击
        {
            if (this.curgoodsInfo.IsOpen == false)
            {
                return;
            }

            // While a restock is running, the popup offers button 0 (play an ad) or button 1
            // (finish at once for GetJHFinishZS of the ZhunShi currency); JHIngBoxClick handles
            // both.
            if (this.curgoodsInfo.IsJhIng())//是否正处于进货状态
            {
                long num = curgoodsInfo.JHNum;
                int needtime = curgoodsInfo.GetJHTime();
                int zscost = curgoodsInfo.GetJHFinishZS();

                PopBoxInfo boxinfo = new PopBoxInfo(String.Empty);
                boxinfo.title = String.Empty;
                boxinfo.des = string.Format(LgManager.GetLgById(48), curgoodsInfo.GetName(), GlobaleData.TimeToStr(needtime), num, zscost);
                boxinfo.btnTitle[0] = LgManager.GetLgById(121);
                boxinfo.btnTitle[1] = LgManager.GetLgById(120);
                boxinfo.isShowClose = true;

                boxinfo.IsShowFreeADs = false;
                boxinfo.onClickEvent = JHIngBoxClick;
                Game.Instance.PopBox.Show(boxinfo);
            }
            else//点击的进货
            {
                // When the queue is full (for example 2 of 2 in use), no restock can start, so the
                // player is offered a new queue slot instead; type 1 puts an extra message in
                // front of the cost text.
                long curnum = Game.GameDataManager.GetCurJHDuiLie();
                long maxnum = Game.GameDataManager.GetJHDuiLieMax();
                if (maxnum <= curnum)
                {
                    AddJHDuiLie(1);
                }
                else
                {
                    long minnum = 1;
                    long curselnum = 0;
                    // Returns the slider maximum and sets the starting count through the ref
                    // argument; the minimum is fixed at 1.
                    long maxselnum = this.curgoodsInfo.GetCanJinHuoMaxNum(ref curselnum);

                    PopBoxInfo boxinfo = new PopBoxInfo(String.Empty);
                    boxinfo.title = LgManager.GetLgById(40);
                    boxinfo.minNum = minnum;
                    boxinfo.maxNum = maxselnum;
                    boxinfo.curNum = curselnum;

                    // The description is built before the popup opens. Moving the slider calls
                    // JinHuoNumClick, which rebuilds it through the same method, and confirming
                    // calls JinHuoBoxClick.
                    boxinfo.des = UpdateJinHuoDes(curselnum);
                    boxinfo.btnTitle[0] = LgManager.GetLgById(40);
                    boxinfo.isShowClose = true;
                    boxinfo.isShowNum = true;

                    boxinfo.IsShowFreeADs = false;
                    boxinfo.onNumClickEvent = JinHuoNumClick;
                    boxinfo.onClickEvent = JinHuoBoxClick;
                    Game.Instance.PopBox.Show(boxinfo);
                }
            }
        }
        else if (this.curFuncType == 1)//货架进货点击
        {
            // Mode 1 with a target shelf: confirming puts this goods on that shelf through
            // ShangJiaBoxClick.
            if (curhuojiainfo != null)
            {
                PopBoxInfo boxinfo = new PopBoxInfo(String.Empty);
                boxinfo.title = LgManager.GetLgById(28);
                boxinfo.des = string.Format(LgManager.GetLgById(33), this.curgoodsInfo.GetName());
                boxinfo.btnTitle[0] = LgManager.GetLgById(28);
                boxinfo.isShowClose = true;

                boxinfo.IsShowFreeADs =false;
                boxinfo.onClickEvent = ShangJiaBoxClick;
                Game.Instance.PopBox.Show(boxinfo);
            }
            else
            {
                // Mode 1 without a shelf opens a discard popup. Goods with no stock do nothing,
                // and otherwise the slider runs from 1 to the stock and starts at full stock; for
                // example, 7 in stock gives a range of 1..7 starting at 7.
                long kcnum = this.curgoodsInfo.KCNum;
                if (kcnum <= 0)
                {
                    return;
                }

                long minnum = 1;
                long maxnum = kcnum;
                long curnum = kcnum;

                PopBoxInfo boxinfo = new PopBoxInfo(String.Empty);
                boxinfo.title = LgManager.GetLgById(38);
                boxinfo.minNum = minnum;
                boxinfo.maxNum = maxnum;
                boxinfo.curNum = curnum;

                boxinfo.des = UpdateDiuQiDes(curnum);
                boxinfo.btnTitle[0] = LgManager.GetLgById(38);
                boxinfo.isShowClose = true;
                boxinfo.isShowNum = true;

                boxinfo.IsShowFreeADs = false;
                boxinfo.onNumClickEvent = DiuQiNumClick;
                boxinfo.onClickEvent = DiuQiBoxClick;
                Game.Instance.PopBox.Show(boxinfo);
            }
        }

    }
    /// <summary>
    /// Returns 1 when the ad is started or the paid finish fails, and 0 when the finish succeeds or
    /// another button is pressed; after a completed ad, PlayAdsCallBack_JinHuo hides the popup
    /// itself.
    /// </summary>
    private int JHIngBoxClick(int type)
    {
        if (type == 0)//广告
        {
            PalyAdsInfo info=new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack_JinHuo;
            
            AdsManager.Instance.PlayAds(info, GameUAPP_Event.playads_monthend);
            return 1;
        }
        else if (type == 1)//直接完成
        {
            if (DirFinishJinHuo(false) == false)
            {
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Only a fully played ad finishes the restock; any other ad state leaves the restock and the
    /// popup as they are.
    /// </summary>
    public void PlayAdsCallBack_JinHuo(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            DirFinishJinHuo(true);
            Game.Instance.PopBox.Hide();
        }
    }
    /// <summary>
    /// The ad path skips the charge. Otherwise the balance is checked before anything is deducted:
    /// with a cost of 5, a balance of 3 shows an error and returns false with nothing spent, while
    /// a balance of 8 drops to 3 and the restock completes.
    /// </summary>
    private bool DirFinishJinHuo(bool isPlayAds)
    {
        bool isOk = false;
        if (isPlayAds)
        {
            isOk = true;
        }
        else
        {
            int needZS = this.curgoodsInfo.GetJHFinishZS();
            int cur = Game.GameDataManager.GetZhunshiNum();
            if (cur < needZS)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(46),
                                            LogType.LogType_error);
                return false;
            }
            Game.GameDataManager.AddZhunShi(-needZS);
            isOk = true;
        }

        if (isOk)
        {
            this.curgoodsInfo.DirFinishJH();
            string str2 = string.Format(LgManager.GetLgById(50), curgoodsInfo.GetName());
            Game.Instance.LogTextUI.Show(str2, LogType.LogType_good);
            UpdateList(false);
        }
        return isOk;
    }

    /// <summary>
    /// The clamp affects only the text shown: asking for 10 with 4 in stock displays 4.
    /// </summary>
    private string UpdateDiuQiDes(long num)
    {
        long kcnum = this.curgoodsInfo.KCNum;
        num = Math.Min(num, kcnum);
        string des = string.Format(LgManager.GetLgById(39), num, this.curgoodsInfo.GetName());
        Game.Instance.PopBox.UpdateDes(des);
        return des;
    }
    /// <summary>
    /// Slider callback: refreshes the description in the open popup and returns 0.
    /// </summary>
    private int DiuQiNumClick(long num)
    {
        UpdateDiuQiDes(num);
        return 0;
    }
    /// <summary>
    /// Button 0 is the confirm button; any other type leaves the stock alone. The count is read
    /// from the popup at the moment of confirming.
    /// </summary>
    private int DiuQiBoxClick(int type)
    {
        if (type == 0)//点击了货架移除 
        {
            long num = Game.Instance.PopBox.GetCurNum();
            this.curgoodsInfo.DiuQi(num);

            UpdateList(false);
        }
        return 0;
    }

    /// <summary>
    /// GetJinHuoCost takes num by ref and may change it, so the space and the text use the adjusted
    /// count. For example, 3 units at 2 space each need 6, shown next to the usable warehouse
    /// space.
    /// </summary>
    private string UpdateJinHuoDes(long num)
    {
        long cost = 0;
        int needtime = 0;
        this.curgoodsInfo.GetJinHuoCost(ref cost, ref needtime,ref num);
        long space =num* this.curgoodsInfo.GetSingleSpace();
        long curcanuserspace = Game.GameDataManager.GetCanUseCKSpace();

        string strtemp = string.Format(LgManager.GetLgById(41), num,
                                this.curgoodsInfo.GetName(),
                                    GlobaleData.MoneySplit(cost.ToString()),
                                    GlobaleData.TimeToStr(needtime),
                                    space,
                                    curcanuserspace);

        Game.Instance.PopBox.UpdateDes(strtemp);
        return strtemp;
    }
    private int JinHuoNumClick(long num)
    {
        UpdateJinHuoDes(num);
        return 0;
    }
    /// <summary>
    /// At confirm time, cost and space are worked out again from the popup's current count. Space
    /// is checked before money, so a failed space check costs nothing. A return of 1 reports a
    /// failure.
    /// </summary>
    private int JinHuoBoxClick(int type)
    {
        if (type == 0)//点击了 进货
        {
            long num = Game.Instance.PopBox.GetCurNum();
            long curcanuserspace = Game.GameDataManager.GetCanUseCKSpace();
            long curcost = 0;
            int needtime = 0;

            this.curgoodsInfo.GetJinHuoCost(ref curcost, ref needtime,ref num);
            long tempspace =num* this.curgoodsInfo.GetSingleSpace();

            if (curcanuserspace < tempspace)
            {
                string str = string.Format(LgManager.GetLgById(42));
                Game.Instance.LogTextUI.Show(str, LogType.LogType_error);
                return 1;
            }

            if (!Game.GameDataManager.DeductMoney(curcost))
            {
                string str = string.Format(LgManager.GetLgById(35));
                Game.Instance.LogTextUI.Show(str, LogType.LogType_error);
                return 1;
            }


            // Restocking starts only after payment has succeeded.
            this.curgoodsInfo.BeginJinHuo(num);

            string str2 = string.Format(LgManager.GetLgById(43), this.curgoodsInfo.GetName());
            Game.Instance.LogTextUI.Show(str2, LogType.LogType_good);

            UpdateList(false);
        }
        return 0;
    }
    /// <summary>
    /// Stock moves only onto an empty shelf; if the shelf already has goods, nothing changes. The
    /// panel hides in both cases.
    /// </summary>
    public int ShangJiaBoxClick(int type)
    {
        if (type == 0)
        {
            if (this.curhuojiainfo.IsHaveGoods() == false)
            {
                this.curgoodsInfo.KCToHJ(this.curhuojiainfo);
                string str = string.Format(LgManager.GetLgById(34), this.curgoodsInfo.GetName());
                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);

                Game.GameDataManager.ChengJiuM.AddShangHuoCount();
                // The count is raised before it is read, so the first shelving reads 1.
                int shcount = Game.GameDataManager.ChengJiuM.GetShangHuoCount();
                // A SolvaBexComeEvent fires on exact milestone counts (3, 66, 1000, 2000, 5000,
                // 10000) and on every positive multiple of 8888, such as 8888 and 17776.
                if (shcount == 3 || shcount == 66 || shcount == 1000 || shcount == 2000 || shcount == 5000 || shcount == 10000)
                {
                    Game.GameDataManager.GameEventM.AddGameEvent(new SolvaBexComeEvent());
                }
                else if( 0 < shcount && shcount % 8888 == 0)
                {
                    Game.GameDataManager.GameEventM.AddGameEvent(new SolvaBexComeEvent());
                }
            }
            Hide();
        }
        return 0;
    }

    /// <summary>
    /// 更新一条列表信息
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="dataInfo"></param>
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        // The "Panel" child is the lock overlay: it is shown only for locked goods, and it holds
        // the unlock condition or the unlock button.
        GoodsInfo ginfo = (GoodsInfo)dataInfo;

        //加锁节点
        Transform t = cell.transform.Find("Panel");
        t.gameObject.SetActive(!ginfo.IsOpen);
        if (ginfo.IsOpen)//解锁
        {
            Image icon = cell.transform.Find("icon").GetComponent<Image>();
            Text namet = cell.transform.Find("name").GetComponent<Text>();
            Text numkc = cell.transform.Find("kc").GetComponent<Text>();
            Text numcckj = cell.transform.Find("cckj").GetComponent<Text>();
            Text numlirun = cell.transform.Find("lirun").GetComponent<Text>();
            Text numlvl = cell.transform.Find("lvl").GetComponent<Text>();
            Transform timenode = cell.transform.Find("timenode");
            Image proess = timenode.Find("pro").GetComponent<Image>();
            Text timetext = timenode.Find("time").GetComponent<Text>();

            Sprite sp = Resources.Load(ginfo.GetIconFile(), typeof(Sprite)) as Sprite;
            icon.sprite = sp;
            namet.text = ginfo.GetName();
            numkc.text = ginfo.KCNum.ToString();
            numcckj.text = ginfo.GetSpace().ToString();
            numlirun.text = GlobaleData.MoneySplit(ginfo.GetSingleLiRun().ToString());
            numlvl.text = ginfo.Level.ToString();
            // Default text, overwritten in both branches below.
            timetext.text = GlobaleData.TimeToStr(ginfo.GetNeedJHTime());

            proess.gameObject.SetActive(ginfo.IsJhIng());
            if (ginfo.IsJhIng())
            {
                // The bar shows the finished part, (total - cur) / total; for example, total 60
                // and cur 45 give 0.25.
                float cur = ginfo.GetJHTime2();
                float total = ginfo.GetNeedJHTime();
                proess.fillAmount = (total - cur) / total;

                // While restocking, the time label uses the pressed style and shows GetJHTime;
                // otherwise it uses the normal style and shows the full restock duration.
                GlobaleData.SetTextState(timetext, BtnState.BtnState_p);
                timetext.text = GlobaleData.TimeToStr(ginfo.GetJHTime());
            }
            else
            {
                GlobaleData.SetTextState(timetext, BtnState.BtnState_n);
                timetext.text = GlobaleData.TimeToStr(ginfo.GetNeedJHTime());
            }
        }
        else//未解锁
        {
            Text desmess = t.Find("tiaojian").GetComponent<Text>();
            Button unlockbtn = t.Find("unlock").GetComponent<Button>();
            Text btndes = unlockbtn.transform.Find("Text").GetComponent<Text>();
            Text btncost = unlockbtn.transform.Find("money").GetComponent<Text>();

            // A locked item shows either an unlock button with its price, or the level needed to
            // unlock it, never both.
            bool canunlock = ginfo.IsCanUnLock();
            if (canunlock)
            {
                btndes.text = string.Format(LgManager.GetLgById(11), ginfo.GetName());
                btncost.text = GlobaleData.MoneySplit(ginfo.GetUnLockCost().ToString());

                desmess.gameObject.SetActive(false);
                unlockbtn.gameObject.SetActive(true);
            }
            else
            {
                desmess.gameObject.SetActive(true);
                unlockbtn.gameObject.SetActive(false);

                int needlvl = ginfo.GetUnLockLvl();
                desmess.text = string.Format(LgManager.GetLgById(37), ginfo.GetName(), needlvl);
            }


        }

    }
    /// <summary>
    /// 增加仓库空间
    /// </summary>
    public void AddCKSpace()
    {
        PopBoxInfo boxinfo = new PopBoxInfo(String.Empty);
        boxinfo.title = LgManager.GetLgById(21);
        boxinfo.minNum = GlobaleData.GetAddCKMinValue();
        boxinfo.maxNum = (int)GlobaleData.GetAddCKMaxValue();

        // Below level 1 the slider starts at the midpoint (min 10 and max 100 give 55 by integer
        // division); from level 1 up it starts at the maximum.
        int personlvl = (int)Game.GameDataManager.PersonLvl;
        if (personlvl < 1)
        {
            boxinfo.curNum = (boxinfo.maxNum + boxinfo.minNum) / 2;
        }
        else
        {
            boxinfo.curNum = boxinfo.maxNum;
        }

        boxinfo.des = UpdateAddCKSpaceDes(boxinfo.curNum);
        boxinfo.btnTitle[0] = LgManager.GetLgById(9);
        boxinfo.isShowClose = true;
        boxinfo.IsShowFreeADs = false;
        boxinfo.isShowNum = true;
        boxinfo.onClickEvent = AddCKSpaceBoxCLick;
        boxinfo.onNumClickEvent = AddCKSpaceNumCLick;
        Game.Instance.PopBox.Show(boxinfo);
    }
    private string UpdateAddCKSpaceDes(long addnum)
    {
        long curnum = Game.GameDataManager.GetCKSpace();
        // addnum is passed by ref and may be adjusted, so the added amount and the new total shown
        // use the adjusted value.
        long cost = Game.GameDataManager.GetAddCKSpaceCost(ref addnum);    

        string temp = string.Format(LgManager.GetLgById(22),
                                    addnum,
                                    curnum,
                                    curnum + addnum,
                                    GlobaleData.MoneySplit(cost.ToString()));
        Game.Instance.PopBox.UpdateDes(temp);
        return temp;

    }
    /// <summary>
    /// The parameter is ignored, and the count is read back from the popup instead.
    /// </summary>
    private int AddCKSpaceNumCLick(long num)
    {
        long addnum = Game.Instance.PopBox.GetCurNum();
        UpdateAddCKSpaceDes(addnum);
        return 0;
    }
    /// <summary>
    /// The cost is worked out again from the popup's current count, and space is added only if
    /// DeductMoney succeeds. Only the space label is refreshed, not the list. A shortfall returns
    /// 1.
    /// </summary>
    private int AddCKSpaceBoxCLick(int type)
    {
        if (type == 0)//增加
        {
            long addnum = Game.Instance.PopBox.GetCurNum();
            long cost = Game.GameDataManager.GetAddCKSpaceCost(ref addnum);
            if (Game.GameDataManager.DeductMoney(cost))
            {
                Game.GameDataManager.AddCKCpace(addnum);
                string temp = string.Format(LgManager.GetLgById(36), addnum);
                Game.Instance.LogTextUI.Show(temp, LogType.LogType_good);
                UpdateCKSpaceText();
                return 0;
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(35),
                                            LogType.LogType_error);
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 增加进货队列
    /// </summary>
    /// <param name="type">0=只显示花费 其他=在花费前附加提示</param>
    public void AddJHDuiLie(int type)
    {
        int zscurnum = Game.GameDataManager.GetZhunshiNum();
        int zsneednum = Game.GameDataManager.GetJHDuiLieCost();

        PopBoxInfo boxinfo = new PopBoxInfo(String.Empty);
        boxinfo.title = String.Empty;
        // Type 0 gives only the cost line; any other type puts message 94 and a blank line in
        // front of it.
        boxinfo.des = GetAddJHDuiLieDes(type);
        boxinfo.btnTitle[0] = LgManager.GetLgById(9);
        boxinfo.isShowClose = true;
        boxinfo.IsShowFreeADs = false;
        boxinfo.isShowNum = false;

        boxinfo.onClickEvent = AddJHDuiLieBox;
        Game.Instance.PopBox.Show(boxinfo);
    }

    /// <summary>
    /// Message 45 is formatted with the cost first and then the current balance.
    /// </summary>
    private string GetAddJHDuiLieDes(int type)
    {
        int zscurnum = Game.GameDataManager.GetZhunshiNum();
        int zsneednum = Game.GameDataManager.GetJHDuiLieCost();
        if (type == 0)
        {

            string temp1 = string.Format(LgManager.GetLgById(45), zsneednum, zscurnum);
            return temp1;
        }
        else
        {

            string temp3 = string.Format(LgManager.GetLgById(45), zsneednum, zscurnum);
            string temp4 = string.Format("{0}\n\n{1}", LgManager.GetLgById(94), temp3);
            return temp4;
        }

    }
    /// <summary>
    /// The balance is checked before anything is deducted; then one queue slot is added and only
    /// the queue label is refreshed. A shortfall returns 1.
    /// </summary>
    public int AddJHDuiLieBox(int type)
    {
        if (type == 0)//增加
        {
            int zscurnum = Game.GameDataManager.GetZhunshiNum();
            int zsneednum = Game.GameDataManager.GetJHDuiLieCost();
            if (zscurnum < zsneednum)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(46),
                                            LogType.LogType_error);
                return 1;
            }
            else
            {
                Game.GameDataManager.AddZhunShi(-zsneednum);
                Game.GameDataManager.AddJHDuiLie();
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(47),
                                            LogType.LogType_good);
                UpdateJHDuiLieText();
            }
        }
        return 0;
    }

    /// <summary>
    /// 仓库空间更新显示 
    /// </summary>
    private void UpdateCKSpaceText()
    {
        // Used space comes first and capacity second, for example "label:30/100".
        long curckspace = Game.GameDataManager.GetCurUseCKSpace();
        long ckspace = Game.GameDataManager.GetCKSpace();
        this.ckSpaceText.text = string.Format("{0}:{1}/{2}", LgManager.GetLgById(19), curckspace, ckspace);
    }
    /// <summary>
    /// 进货队列更新显示 
    /// </summary>
    private void UpdateJHDuiLieText()
    {
        long cur = Game.GameDataManager.GetCurJHDuiLie();
        long max = Game.GameDataManager.GetJHDuiLieMax();
        this.jhDuiLieText.text = string.Format("{0}:{1}/{2}", LgManager.GetLgById(44), cur, max);
    }

    /// <summary>
    /// -1 selects every category: only toggleall is turned on, and the full list is requested.
    /// </summary>
    private void SelAllGoods()
    {
        ToggleClick(-1);
    }
    /// <summary>
    /// 切换 显示 货架分类
    /// </summary>
    /// <param name="index"></param>
    public void ToggleClick(int index)
    {
        Debug.Log("click :" + index);
        // Each toggle is set by hand so that only the one matching the index is on; an index above
        // 4 leaves every category toggle off. The list is then rebuilt with a scroll reset.
        curGoodsType = index;

        if (index == -1)
        {
            toggleall.isOn = true;
        }
        else
        {
            toggleall.isOn = false;
        }

        for (int i = 0; i < classesTogglelist.Length; i++)
        {
            Toggle t = classesTogglelist[i];
            if (i == index)
            {
                t.isOn = true;
            }
            else
            {
                t.isOn = false;
            }
        }
        UpdateList(true);
    }
    /// <summary>
    /// 更新现实列表 
    /// </summary>
    /// <param name="isReset"></param>
    private void UpdateList(bool isReset)
    {
        // Builds the list for the current mode and category, shows the empty-list label when there
        // are no rows, and refreshes both counters.
        List<CellDataInfo> curSelGoodsInfoList;
        int total = GetCurSelGoodsList(out curSelGoodsInfoList);
        scroViewList.UpdateShow(curSelGoodsInfoList, isReset);

        if (total == 0)
        {
            noDataText.gameObject.SetActive(true);
        }
        else
        {
            noDataText.gameObject.SetActive(false);
        }

        UpdateCKSpaceText();
        UpdateJHDuiLieText();
    }
    /// <summary>
    /// 返回当前选取分类的商品列表
    /// </summary>
    /// <param name="cellDataList"></param>
    /// <returns></returns>
    private int GetCurSelGoodsList(out List<CellDataInfo> cellDataList)
    {
        // Mode 0 lists every goods in the category. Any other mode filters out locked goods and
        // goods with no stock: from locked, unlocked with 0 stock, and unlocked with 5 stock, only
        // the last is kept.
        if (this.curFuncType == 0)//查看货架
        {
            Game.GameDataManager.GetGoodsInfoList(out cellDataList, curGoodsType);
        }
        else// curFuncType=1，只显示已解锁且有库存的东西
        {
            List<CellDataInfo> templist;
            Game.GameDataManager.GetGoodsInfoList(out templist, this.curGoodsType);
            cellDataList = new List<CellDataInfo>();
            for (int i = 0; i < templist.Count; i++)
            {
                GoodsInfo goodsInfo = (GoodsInfo)templist[i];
                if (goodsInfo.IsOpen == false)
                {
                    continue;
                }
                if (0 < goodsInfo.KCNum)
                {
                    cellDataList.Add(goodsInfo);
                }
            }
        }

        return cellDataList.Count;
    }
    /// <summary>
    /// 功能切换 功能按钮点击时间
    /// </summary>
    /// <param name="type"></param>
    public void FunClick(int type)
    {
        // The list is redrawn without a scroll reset, so the position is kept when switching
        // modes.
        SetFuncState(type);
        UpdateList(false);
    }
    /// <summary>
    /// 设置 功能状态0，1
    /// </summary>
    /// <param name="type"></param>
    private void SetFuncState(int type)
    {
        // Sets the mode and highlights the matching button; a type outside 0..1 leaves both
        // buttons unselected.
        curFuncType = type;
        for (int i = 0; i < funcbtn.Length; i++)
        {
            Button btn = funcbtn[i];
            if (i == type)
            {
                GlobaleData.SetBtnSelState2(btn, true);
            }
            else
            {
                GlobaleData.SetBtnSelState2(btn, false);
            }
        }
    }


    public void Show()
    {
        // Resets the refresh counter, activates the panel, and rebuilds the list with the scroll
        // reset.
        updateStep = 0;
        transform.gameObject.SetActive(true);
        UpdateList(true);
    }
    /// <summary>
    /// 显示货架
    /// </summary>
    /// <param name="huojiainfo">不为空时从库存选择商品上架到该货架</param>
    public void Show(HuoJiaInfo huojiainfo)
    {
        // Order matters: the mode is set before ToggleClick filters the list, and Show() then
        // redraws it. With a shelf, the panel opens in mode 1 on that shelf's category; with null,
        // it opens in mode 0 on all categories with the shelf note hidden.
        this.curhuojiainfo = huojiainfo;
        if (huojiainfo != null)
        {
            this.curFuncType = 1;
            FunClick(this.curFuncType);
            ToggleClick((int)huojiainfo.HuoJiaType);
            this.planeNode0.gameObject.SetActive(true);
            this.shangjiaDesText.text = string.Format(LgManager.GetLgById(32), huojiainfo.GetName());
            Debug.Log(this.shangjiaDesText.text);
        }
        else
        {
            this.curFuncType = 0;
            FunClick(curFuncType);
            SelAllGoods();
            this.planeNode0.gameObject.SetActive(false);
        }
        Show();
    }
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// 返回按钮点击
    /// </summary>
    public void BackClick()
    {
        // Cells are hidden before the panel, and then the person info is refreshed.
        scroViewList.HideAllCell();
        Hide();
        Game.Instance.UpdatePersonShowInfo();
    }
    /// <summary>
    /// 前往进货按钮
    /// </summary>
    public void GotoJHClick()
    {
        // Drops the target shelf and switches to mode 0; the chosen category stays, and Show()
        // redraws the list.
        this.curhuojiainfo = null;
        this.curFuncType = 0;
        FunClick(this.curFuncType);
        this.planeNode0.gameObject.SetActive(false);
        Show();
    }

    void Update()
    {
        // Only refreshes while the panel's own object is active.
        if (transform.gameObject.activeSelf)
        {
            if (0.1f < updateStep)
            {
                updateStep = 0;
                //强行刷新
                this.UpdateList(false);
            }
            else
            {
                updateStep += 0.03f;
            }
        }
    }
}
