/*
 * Shows a dialog set up by a PopBoxInfo value: title, description, up to three buttons, an
 * optional close button, an optional free-ad count line and an optional number picker with a
 * slider. Show(info) stores a copy of the struct and builds the view. BtnClickEvent forwards the
 * pressed index to onClickEvent and hides the box only when the handler returns 0. Slider and
 * step-button changes are clamped to minNum..maxNum and reported through onNumClickEvent. Init
 * must run before Show(info) so the child objects are resolved.
 */
using UnityEngine;
using UnityEngine.UI;

public struct PopBoxInfo
{
    public string title;
    public string des;
    public string[] btnTitle;
    public PopBoxDelegate onClickEvent;
    public bool isShowClose;
    public bool IsShowFreeADs;

    public bool isShowNum;
    public long curNum;
    public long minNum;
    public long maxNum;

    public PopBoxNumDelegate onNumClickEvent;
    /// <summary>
    /// Slot count shared by the title array and by funcBtn, whose buttons are found under the child
    /// names "0", "1" and "2".
    /// </summary>
    public static int btnSize = 3;
    /// <summary>
    /// Show(info) indexes btnTitle, so an info must come from this constructor; a default struct
    /// has a null array. Defaults: all button slots empty (hidden), close shown, free-ad line off,
    /// picker off with range 1..199 starting at 1.
    /// </summary>
    public PopBoxInfo( string _title )
    {
        title =  _title;
        des = string.Empty;
        btnTitle = new string[btnSize];
        for (int index = 0; index < btnSize; index++) {
            btnTitle[index] = string.Empty;
        }
        onClickEvent = null;
        isShowClose = true;
        IsShowFreeADs = false;

        isShowNum = false;
        minNum = 1;
        curNum = minNum;
        maxNum  = 199;

        onNumClickEvent = null;
    }
}
public class PopBox : MonoBehaviour  , IUIManager
{
    private Text freeAds;
    private Text titletext;
    private Text destext;
    /// <summary>
    /// Working copy of the last info; the number picker edits curNum in this copy, and GetCurNum
    /// reads it back.
    /// </summary>
    private PopBoxInfo popBoxInfo;

    [SerializeField]
    private Button closeBtn;

    [SerializeField]
    private Transform numNode;

    [SerializeField]
    private Text numText;

    [SerializeField]
    private Slider numslider;

    Button[] funcBtn =new Button[PopBoxInfo.btnSize];
    public void Init()
    {
        var plane = this.transform.Find("plane").transform;
        titletext = plane.Find("title").GetComponent<Text>();
        destext = plane.Find("des").GetComponent<Text>();
        freeAds = plane.Find("freeads").GetComponent<Text>();
        var btn_list = plane.Find("btnlist").transform;
        for (int index = 0; index < PopBoxInfo.btnSize; index++) {
            funcBtn[index] = btn_list.Find(index.ToString()).GetComponent<Button>();
        }
        Hide();

    }


    private void UpdateDesText(string strDes)
    {
        // The text is read from the stored popBoxInfo.des, not from the argument, which is why
        // UpdateDes stores the new text first.
        destext.text = popBoxInfo.des;
        bool showQQ = Game.GameDataManager.IsShowFreeADs();
        // The free-ad line needs both the info flag and the game-data setting.
        if( popBoxInfo.IsShowFreeADs && showQQ )
        {
            int num = Game.GameDataManager.GetFreeADs();
            freeAds.text = string.Format( LgManager.GetLgById( 322 ) , num);
            freeAds.gameObject.SetActive(true);
        }
        else
        {
            freeAds.gameObject.SetActive(false);
        }
    }

    
    public void UpdateDes(string strDes)
    {
        popBoxInfo.des = strDes;
        UpdateDesText(strDes);
    }

    private void UpdateNum()
    {
        numText.text = popBoxInfo.curNum.ToString();
        numslider.value = popBoxInfo.curNum;
    }

    public void SliderChange()
    {
        // The slider value is truncated to a whole number before clamping.
        popBoxInfo.curNum = (int)numslider.value;
        ChangeNum();
    }

    public long GetCurNum()
    {
        
        return popBoxInfo.curNum;
    }
    private void ChangeNum()
    {
         // E.g. with range 1..199, a step of +1 from 199 gives 200, which is clamped back to 199;
         // a step of -1 from 1 gives 0, which becomes 1.
         popBoxInfo.curNum = System.Math.Max(popBoxInfo.curNum , popBoxInfo.minNum );
        popBoxInfo.curNum = System.Math.Min(popBoxInfo.curNum , popBoxInfo.maxNum);
        UpdateNum();

        if(popBoxInfo.onNumClickEvent != null)
        {
            popBoxInfo.onNumClickEvent(popBoxInfo.curNum);
        }
      
    }

    public void NumClickEvent(int nType)
    {
        popBoxInfo.curNum += nType;
        ChangeNum();
    }

    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void BtnClickEvent(int nType)
    {
        int retType = 0;
        if( popBoxInfo.onClickEvent != null)
        {
            retType = popBoxInfo.onClickEvent(nType);
        }
        // A nonzero handler result keeps the box open, for example while an ad plays.
        if( retType == 0)
        {
            Hide();
        }
    }

    public void Show(PopBoxInfo info)
    {
         // An empty title is replaced with the default title text.
         if( info.title == string.Empty)
        {
            info.title = LgManager.GetLgById( 0 );
        }

        popBoxInfo = info;
        titletext.text = info.title;
        UpdateDesText(info.des);
        for (int index = 0; index < PopBoxInfo.btnSize; index++) {
            var item = funcBtn[index];
            var item_text = item.transform.Find("Text").GetComponent<Text>();
            // An empty title hides that button, so only filled slots can be pressed; the slot
            // index is the type that handlers receive.
            if( info.btnTitle[index] == string.Empty)
            {
                item.gameObject.SetActive(false);

            }
            else
            {
                item.gameObject.SetActive(true);
                item_text.text = info.btnTitle[index];
            }


        }

        numNode.gameObject.SetActive(info.isShowNum);
        // The slider range is set only when the picker is shown; curNum from the info is displayed
        // as given, without clamping here.
        if(info.isShowNum)
        {
            numslider.minValue = info.minNum;
            numslider.maxValue = info.maxNum;
            UpdateNum();
        }
     
       
        
        closeBtn.gameObject.SetActive(info.isShowClose );

        Show();
    }
}
