/*
 * Shows a text input popup. Show(string) fills the field, and the caller then assigns clickEvent.
 * When a button is pressed, the text is cleaned (five characters become full-width question marks,
 * then WordFilter runs) and compared with the starting text. It is then passed to clickEvent,
 * whose return value decides whether the popup closes. Hide also clears the callback.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入文字的弹窗
/// </summary>
public class InputUI:MonoBehaviour,IUIManager
{
    /// <summary>
    /// 标题
    /// </summary>
    private Text titleText;
    /// <summary>
    /// 内容
    /// </summary>
    private Text contextText;
    /// <summary>
    /// 输入框
    /// </summary>
    private InputField inputfield;

    /// <summary>
    /// 回调
    /// </summary>
    public InputInfoBoxDelegate clickEvent;
    /// <summary>
    /// The text given to Show(string); a cleaned result equal to it is treated as a cancel.
    /// </summary>
    private string oldStr;
    public InputUI()
    {
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        //初始化文本
        Transform plane = transform.Find("plane").transform;

        Transform title = plane.Find("title");
        titleText = title.GetComponent<Text>();

        Transform inputnode = plane.Find("inputNode").transform;
        contextText = inputnode.Find("des").GetComponent<Text>();
        inputfield = inputnode.Find("InputField").GetComponent<InputField>();

        Transform btnlist = plane.Find("btnlist").transform;
        Text btn0 = btnlist.Find("0").Find("Text").GetComponent<Text>();
        btn0.text = LgManager.GetLgById(9);
        Text btn1 = btnlist.Find("1").Find("Text").GetComponent<Text>();
        btn1.text = LgManager.GetLgById(10);
        Hide();
    }

    /// <summary>
    /// 显示是否显示
    /// </summary>
    /// <returns></returns>
    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
    }


    public void Show(string defaultStr)
    {
        oldStr = defaultStr;
        titleText.text = LgManager.GetLgById(58);
        contextText.text = LgManager.GetLgById(59);
        // The callback is cleared here, so the caller must assign clickEvent after calling
        // Show(string).
        clickEvent = null;
        inputfield.text = defaultStr;
        Show();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
        clickEvent = null;
    }

    private void Start()
    {
    }
    /// <summary>
    /// 检查敏感字符
    /// </summary>
    /// <param name="inputStr"></param>
    /// <returns></returns>
    private string GetNewStr(string inputStr)
    {

        // For example, a<b becomes a？b before the word filter runs.
        inputStr = inputStr.Replace("'","？");
        inputStr = inputStr.Replace("\"","？");
        inputStr = inputStr.Replace("&","？");
        inputStr = inputStr.Replace("<","？");
        inputStr = inputStr.Replace(">", "？");

        string outStr = string.Empty;
        // The filtered text returned in outStr is what callers receive.
        WordFilter.filter(inputStr, out outStr, 2, false, false, "*");
        return outStr;
    }

    /// <summary>
    /// &amp; is replaced first, so the &amp; inside the later &amp;lt and &amp;gt is not encoded
    /// again: "a&lt;b&amp;c" becomes "a&amp;ltb&amp;ampc". The keyword removal is case-sensitive,
    /// so "DELETE" stays.
    /// </summary>
    public static string FilteSQLStr(string Str)
    {
        Str = Str.Replace("'", string.Empty);
        Str = Str.Replace("\"", string.Empty);
        Str = Str.Replace("&", "&amp");
        Str = Str.Replace("<", "&lt");
        Str = Str.Replace(">", "&gt");

        Str = Str.Replace("delete", string.Empty);
        Str = Str.Replace("update", string.Empty);
        Str = Str.Replace("insert", string.Empty);
        return Str;
    }

    public void BtnClickEvent(int nType)
    {
        // When button 1 is pressed with this exact text, the settings UI's CDK display is turned
        // on, and the press then carries on as usual.
        if(nType==1 && (inputfield.text=="cdkxl"))
        {
            Game.Instance.SetUI.SetCDKISShow(true);
        }

        // An empty confirm is ignored, and the popup stays open.
        if (nType == 0 && (inputfield.text == string.Empty))
        {
            return;
        }
        string newstr = GetNewStr(inputfield.text);
        // An unchanged name counts as cancel, so button 0 with the starting text reaches the
        // callback as type 1.
        if(newstr.Equals(oldStr))//跟  老字符串相同  则默认是取消
        {
            nType = 1;
        }

        // With no callback set, close stays 0 and the popup hides; a nonzero return keeps it open.
        int close = 0;
        if (clickEvent != null)
        {
            close = clickEvent(nType,newstr);
        }
        if (close == 0)
        {
            Hide();
        }
    }

    /// <summary>
    /// The random name goes straight into the field and is only cleaned when a button is pressed.
    /// </summary>
    public void RandomName()
    {
        string name = LgManager.RandomPerSonName();
        inputfield.text = name;
    }

}
