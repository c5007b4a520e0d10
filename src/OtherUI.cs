/*
 * Shows the ZhuanShi balance, its bonus rate and the remaining bonus time, plus a list of six
 * entries bought with ZhuanShi. Init builds the cells once with fixed titles, descriptions and
 * prices and wires CellClick to them; Show then refreshes both the header and the list. Entries
 * 0–2 can be bought again and add time through AddZSTime. Entries 3–5 map to state slots 0–2,
 * which mark the cell as owned once set. While the panel is active, the header is recomputed every
 * frame.
 */
using BigInteger2;
using UnityEngine;

public class OtherUI : MonoBehaviour , IUIManager
{

    [SerializeField]
    private UnityEngine.UI.Text zhuanshitext;

    [SerializeField]
    private UnityEngine.UI.Text addbufftext;

    [SerializeField]
    private UnityEngine.UI.Text addbufftext2;

    [SerializeField]
    private OtherCell othercellPrefab;

    [SerializeField]
    private Transform cellsPlane;

    OtherCell[] otherCellList;

    public void Init()
    {
        // Six entries: indices 0–2 are timed purchases and 3–5 are one-time states, a split that
        // CellClick and UpdateListInfo both depend on.
        int kindNum = 6;

        otherCellList = new OtherCell[kindNum];
        for (int index = 0; index < kindNum; index++)
        {
            int keyIndex = index;
            OtherCell cell = GameObject.Instantiate(othercellPrefab); 
            cell.KeyIndex = keyIndex;
            cell.Title = LgManager.GetZhuanShiCostName(index) ;
            // The description is formatted once here with the buff value at that moment; later
            // refreshes do not rebuild it.
            cell.Des = string.Format( LgManager.GetZhuanShiCostDes(index) ,Game.GameDataManager.GetZhuanShiBuff(index) ) ;
            cell.NeedZhuanshi = Game.GameDataManager.GetZhuanShiCost(index);    
            cell.transform.SetParent(cellsPlane);
            cell.GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);
            cell.onClickCallBack = CellClick;
            otherCellList[index] = cell;
        }
        // The cells are not drawn with their data until Show calls UpdateInfo.
        Hide();
    }
    private void CellClick(OtherCell cell)
    {
        int keyIndex = cell.KeyIndex;  

        int curZhuanShi = Game.GameDataManager.GetZhunshiNum();
        int needZhuanShi = Game.GameDataManager.GetZhuanShiCost(keyIndex);
        // With too few ZhuanShi, only an error message is shown and nothing is deducted.
        if( curZhuanShi < needZhuanShi )
        {
            Game.Instance.LogTextUI.Show( LgManager.GetLgById( 46 ) , LogType.LogType_error);
        }
        else
        {
            Game.GameDataManager.AddZhunShi(-needZhuanShi);
            // The cost is already deducted at this point. E.g. keyIndex 4 sets state slot 1, which
            // UpdateListInfo then reads back to mark that cell as owned.
            if( 3 <= keyIndex )
            {
                Game.GameDataManager.SetZhunshiState(keyIndex - 3);
                Game.Instance.LogTextUI.Show( LgManager.GetLgById( 60 ) , LogType.LogType_good);
            }
            else
            {
                Game.GameDataManager.AddZSTime(keyIndex);
                Game.Instance.LogTextUI.Show( LgManager.GetLgById( 60 ) , LogType.LogType_good);
            }
            UpdateInfo();
        }
    }


    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        UpdateInfo();
    }

    public void UpdateZhuanShiInfo()
    {

        int zhuanshi = Game.GameDataManager.GetZhunshiNum();
        zhuanshitext.text = string.Format( LgManager.GetLgById( 61 ) ,zhuanshi);

        // Integer arithmetic: a rate of 3 is shown as "300%".
        int zhuanshiBuffRate = Game.GameDataManager.GetZhuanShiBuffRate() * 100;
        string strRate = string.Format("{0}%" , zhuanshiBuffRate.ToString());
        addbufftext.text = string.Format( LgManager.GetLgById( 62 ) , strRate);

        int curZsTime = Game.GameDataManager.GetZsTime();
        addbufftext2.text = string.Format( LgManager.GetLgById( 125 ) , GlobaleData.TimeToStr(curZsTime) );
    }

    private void Update()
    {
        if( this.transform.gameObject.activeSelf )
        {
            UpdateZhuanShiInfo();
        }
    }

    public void UpdateListInfo()
    {
        for (int index = 0; index < otherCellList.Length; index++)
        {
            // The timed entries are never marked owned, so their get button always stays visible.
            if( index <= 2)
            {
                otherCellList[index].IsHave = false;
            }
            else
            {
                otherCellList[index].IsHave =  Game.GameDataManager.GetZhunshiState(index - 3) == 1;
            }
            otherCellList[index].UpdateInfo();
        }
    }

	public void UpdateInfo()
	{
        UpdateZhuanShiInfo();
        UpdateListInfo();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }


}
