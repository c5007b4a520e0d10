/*
 * Dialog for redeeming an item with a typed code. Show(info, index) clears the input, records the
 * item and its index, and fills the description and key text; the key string comes from ChengJiuM
 * for index + 1, and every show also calls SaveCDK. BtnClickEvent checks the input with
 * GlobaleData.IsVaildCDK, using ChengJiuM's key index and index + 1. A match grants the item by
 * type, saves and closes the dialog; a wrong code leaves it open with an error message.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveadsUI : MonoBehaviour , IUIManager
{
    private Text keyText;

    private InputField inputfield;

    [SerializeField]
    private Text desText;

    /// <summary>
    /// Set by Show(info, index) and read by BtnClickEvent, so that overload must run before a
    /// confirm click.
    /// </summary>
    private BuyCellInfo buycellifo;

    int curindex;

    public void Init()
    {
        var plane = this.transform.Find("plane").transform;
        keyText = plane.Find("key").GetComponent<Text>();
        var inputNode = plane.Find("inputNode").transform;
        inputfield = inputNode.Find("InputField").GetComponent<InputField>();
        var btnList = plane.Find("btnlist").transform;

        Hide();
    }

    private void UdpateInfo()
    {

        string keystr =  Game.GameDataManager.ChengJiuM.GetKeyStr(curindex+1);
        keyText.text = keystr;
  
   
    }  

    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        Game.GameDataManager.ChengJiuM.SaveCDK();
    }

    public void Show(BuyCellInfo info , int index)
    {
        inputfield.text = string.Empty;
        buycellifo = info;
        curindex = index;

        // info.title is a format string that receives info.num.
        string title = string.Format(info.title , info.num);
        desText.text = string.Format( LgManager.GetLgById( 320 ) ,title , info.price,GlobaleData.GetQQString());

        UdpateInfo();

        Show();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    void Start()
    {

    }

    public void BtnClickEvent(int nType)
    {
        // Any button other than 0 closes the dialog without checking the input.
        if( nType != 0 )
        {
            Hide();
            return;
        }
        // Empty input is ignored and the dialog stays open.
        if( nType == 0 && inputfield.text == string.Empty )
        {
            return;
        }
        int retType = 0;
        //是否正确
        int index =  Game.GameDataManager.ChengJiuM.GetKeyIndex();
        string key = inputfield.text;

        bool ret =  GlobaleData.IsVaildCDK(index , key ,curindex + 1);
        if( ret )
        {
            // The key index is reset only after a successful match.
            Game.GameDataManager.ChengJiuM.ResetKeyIndex();
            string title = string.Format(buycellifo.title , buycellifo.num);


            Game.Instance.LogTextUI.Show(  string.Format( LgManager.GetLgById( 321 ), title ) , LogType.LogType_good);
            //成功
            if( buycellifo.type == 0)
            {
                // Type 0 adds num to ZhuanShi, 1 to ShengWang and 2 to free ads; any other type
                // grants nothing but is still saved and closes the dialog.
                Game.GameDataManager.AddZhunShi(buycellifo.num);
            }
            else if( buycellifo.type == 1 )
            {
                Game.GameDataManager.AddShengWang(buycellifo.num);
            }
            else if( buycellifo.type == 2 )
            {
                Game.GameDataManager.AddFreeADs(buycellifo.num);
            }
            Game.GameDataManager.SaveGame();
        }
        else
        {
            // A nonzero result keeps the dialog open so the code can be retyped.
            retType = - 1;
            Game.Instance.LogTextUI.Show( "激活码错误！",LogType.LogType_error);
        }


        if( retType == 0)
        {
            Hide();
        }
    }

}
