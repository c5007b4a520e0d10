/*
 * Asset panel listing two kinds of purchasable items, cars and ShaTan entries. Init builds each
 * kind once as a row of ZiChanCell buttons, using sizes from GlobaleData and info from LgManager.
 * Clicking a cell opens a PopBox with the item's description and price, and stores the item kind,
 * index and info in fields. The popup's button callback, ZiChanClick, reads those fields, charges
 * the price, records ownership, adds ShengWang and refreshes the labels. Show refreshes the
 * ShengWang text and every cell's owned state from the data manager.
 */
using UnityEngine;
using UnityEngine.UI;


public class ZiChanUI : MonoBehaviour,IUIManager {
    [SerializeField]
    private Text swtext;
    [SerializeField]
    private Text swbufftext;

    private Text carInfoText;
    private ZiChanCell[] carlist;

    private Text shaTanInfoText;
    private ZiChanCell[] shatanlist;

    [SerializeField]
    private Transform listContent;

    [SerializeField]
    private ZiChanCell zichancellPrefab;



    /// <summary>
    /// ZiChaoCellClick sets these and ZiChanClick reads them later. Only one item can be pending at
    /// a time, so a second cell click replaces the first.
    /// </summary>
    private CarCell curCarInfo;
    private ShaTanCell curShanCanInfo;

    private int curclickIndex;
    /// <summary>
    /// 0 means cars and 1 means ShaTan, matching the argument passed by CarCLick and ShanTanCLick.
    /// </summary>
    private int curZiChanType;

    public void Init()
    {
        Transform carnode = listContent.Find("car");
        carInfoText = carnode.Find("text").GetComponent<Text>();
        Transform panel = carnode.Find("Panel");
        int carsize = GlobaleData.GetCarSize();
        carlist = new ZiChanCell[carsize];
        for(int i = 0;i < carsize; i++)
        {
            // Each cell's KeyIndex equals its array position. UpdateCarInfo relies on this when it
            // queries ownership by loop index.
            int index = i;
            CarCell carinfo = LgManager.GetCarInfo(index);
            ZiChanCell cell = Instantiate(zichancellPrefab);
            cell.KeyIndex = index;
            cell.Title = carinfo.name;
            cell.IsGet = false;
            cell.transform.SetParent(panel.transform);
            // SetParent keeps the world transform by default, which can change the local scale, so
            // the scale is reset to 1.
            cell.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
            cell.onClickCallBack = CarCLick;
            carlist[i] = cell;
        }

        Transform shatannode = listContent.Find("shatan");
        shaTanInfoText = shatannode.Find("text").GetComponent<Text>();
        Transform panel1 = shatannode.Find("Panel");
        int shantansize = GlobaleData.GetShaTanSize();
        shatanlist = new ZiChanCell[shantansize];
        for (int i = 0; i < shantansize; i++)
        {
            int index = i;
            ShaTanCell shatan = LgManager.GetShaTaninfo(index);
            ZiChanCell cell = Instantiate(zichancellPrefab);
            cell.KeyIndex = index;
            cell.Title = shatan.name;
            cell.IsGet = false;
            cell.transform.SetParent(panel1.transform);
            cell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            cell.onClickCallBack = ShanTanCLick;
            shatanlist[i] = cell;
        }

        Hide();
    }

    public void CarCLick(ZiChanCell cell)
    {
        ZiChaoCellClick(0, cell);
    }

    public void ShanTanCLick(ZiChanCell cell)
    {
        ZiChaoCellClick(1, cell);
    }


    private void ZiChaoCellClick(int type,ZiChanCell cell)
    {
        string titlenode = string.Empty;
        string descrip = string.Empty;
        string needmoney = string.Empty;
        bool isgetsure = false;

        curZiChanType = type;
        if (type == 0)
        {
            // The popup text is the description, then a new line, then the price between >>> and
            // <<<, shown in two money formats as label:price (alt).
            CarCell carinfo = LgManager.GetCarInfo(cell.KeyIndex);
            curCarInfo = carinfo;
            titlenode = carinfo.name;
            needmoney = string.Format("{0}:{1} ({2})", LgManager.GetLgById(63), LgManager.GetMoneyStr(carinfo.Price()),LgManager.GetMoneyStr2(carinfo.Price()));
            descrip = string.Format("{0}\n>>>{1}<<<", carinfo.des, needmoney);
            isgetsure = Game.GameDataManager.IsGetCar(cell.KeyIndex);
        }
        else
        {
            ShaTanCell carinfo = LgManager.GetShaTaninfo(cell.KeyIndex);
            curShanCanInfo = carinfo;
            titlenode = carinfo.name;
            needmoney = string.Format("{0}:{1} ({2})", LgManager.GetLgById(63), LgManager.GetMoneyStr(carinfo.Price()), LgManager.GetMoneyStr2(carinfo.Price()));
            descrip = string.Format("{0}\n>>>{1}<<<", carinfo.des, needmoney);
            isgetsure = Game.GameDataManager.IsGetShaTan(cell.KeyIndex);
        }

        curclickIndex = cell.KeyIndex;

        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = titlenode;
        info.des = descrip;
        // Owned items get a different first button label and no close button. ZiChanClick still
        // receives the press but returns without charging.
        if (isgetsure)
        {
            info.btnTitle[0] = LgManager.GetLgById(68);
            info.isShowClose = false;
        }
        else
        {
            info.btnTitle[0] = LgManager.GetLgById(64);
            info.isShowClose = true;
        }
        info.onClickEvent = ZiChanClick;
        Game.Instance.PopBox.Show(info);
    }

    public int ZiChanClick(int type)
    {
        // Only the first popup button (0) triggers a purchase; any other button returns 0 and has
        // no effect.
        if (type != 0)
        {
            return 0;
        }
        bool isget = false;
        if(curZiChanType == 0)
        {
            isget = Game.GameDataManager.IsGetCar(curclickIndex);
        }
        else
        {
            isget = Game.GameDataManager.IsGetShaTan(curclickIndex);
        }
        
        // Ownership is checked again when the button is pressed, so an owned item is never charged
        // twice.
        if (isget && type == 0)
        {
            return 0;
        }

        long moneynum = 0;

        int swbuuff = 0;
        string infoname = string.Empty;
        if (curZiChanType == 0)
        {
            moneynum = curCarInfo.Price();
            // The car bonus is 300 plus 50 per car index (car 2 gives 400). The ShaTan bonus is
            // 500 plus 80 per index (entry 1 gives 580).
            swbuuff = 300 + curCarInfo.index * 50;
            infoname = curCarInfo.name;
        }
        else
        {
            moneynum = curShanCanInfo.Price();
            swbuuff = 500 + curclickIndex * 80;
            infoname = curShanCanInfo.name;
        }

        // Ownership and the bonus are applied only if DeductMoney succeeds. On failure an error
        // message is shown and 1 is returned; otherwise the method returns 0.
        if (Game.GameDataManager.DeductMoney(moneynum))
        {
            
            string logstr = string.Format(LgManager.GetLgById(67),infoname);
            Game.Instance.LogTextUI.Show(logstr, LogType.LogType_good);

            if (curZiChanType == 0)
            {
                Game.GameDataManager.SetGetCar(curclickIndex);
                UpdateCarInfo();
            }
            else
            {
                Game.GameDataManager.SetGetShaTan(curclickIndex);
                UpdateShatanInfo();
            }
            Game.GameDataManager.AddShengWang(swbuuff);
            UpdateSWInfo();
        }
        else
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(35), LogType.LogType_error);
            return 1;
        }

        return 0;
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();

        UpdateInfo();
    }

    public void UpdateSWInfo()
    {
        int swnum = Game.GameDataManager.PersonShengWang;
        swtext.text = string.Format(LgManager.GetLgById(69), swnum);

        // The rate is a fraction: 0.0375 becomes 3.75 and is shown as 3.75%.
        float num= Game.GameDataManager.GetSWAddProfitRate() * 100;
        string swstr = string.Format("{0}%",num.ToString("F2"));

        swbufftext.text = string.Format(LgManager.GetLgById(62), swstr);
    }

    public void UpdateInfo()
    {
        UpdateSWInfo();
        UpdateCarInfo();
        UpdateShatanInfo();
    }

    private void UpdateCarInfo()
    {
        int totalnum = Game.GameDataManager.GetTotalCarSize();
        // Shows the owned count against the total cell count, then refreshes each cell's owned
        // marker.
        carInfoText.text = string.Format(LgManager.GetLgById(65), totalnum, carlist.Length);
        for(int i=0;i < carlist.Length;i++)
        {
            carlist[i].IsGet = Game.GameDataManager.IsGetCar(i);
            carlist[i].UpdateInfo();
        }
    }

    private void UpdateShatanInfo()
    {
        int totalnum = Game.GameDataManager.GetTotalShaTanSize();
        shaTanInfoText.text = string.Format(LgManager.GetLgById(66), totalnum, shatanlist.Length);
        for (int i = 0; i < shatanlist.Length; i++)
        {
            shatanlist[i].IsGet = Game.GameDataManager.IsGetShaTan(i);
            shatanlist[i].UpdateInfo();
        }
    }


    /// <summary>
    /// Only type 0 opens DuBoUI; other values do nothing.
    /// </summary>
    public void DuBoClick(int type)
    {
        if(type == 0)
        {
            Game.Instance.DuBoUI.Show();
        }
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
}
