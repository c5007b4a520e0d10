/*
 * One list entry holding a title, a description, a cost and an owned flag. UpdateInfo copies these
 * into named child objects, and ClickEvent passes the cell to onClickCallBack when one is set.
 */
using BigInteger2;
using UnityEngine;
using UnityEngine.UI;

public delegate void MyOtherClickCellDelegate( OtherCell cell);
public class OtherCell : MonoBehaviour
{

    public MyOtherClickCellDelegate onClickCallBack;
    public int KeyIndex
    {
        set;
        get;
    }

    public string Title
    {
        set;
        get;
    }

    public string Des
    {
        set;
        get;
    }

    public int NeedZhuanshi
    {
        set;
        get;
    }



    public bool IsHave
    {
        set;
        get;
    }


    /// <summary>
    /// Child objects are looked up by name on every call, so the prefab must contain "name", "des",
    /// "have" and "get", with "get/Image/Text" below the button.
    /// </summary>
    public void UpdateInfo()
    {
        Text txt_name = this.transform.Find("name").GetComponent<Text>();
        txt_name.text = Title;

        Text txt_des = this.transform.Find("des").GetComponent<Text>();
        txt_des.text = Des;

        Text txt_have = this.transform.Find("have").GetComponent<Text>();
        Button btn_get = this.transform.Find("get").GetComponent<Button>();
        // An owned cell shows the "have" label and hides the get button; an unowned one does the
        // reverse and shows its cost.
        if( IsHave )
        {
            txt_have.gameObject.SetActive(true);
            btn_get.gameObject.SetActive(false);
        }
        else
        {
            txt_have.gameObject.SetActive(false);
            btn_get.gameObject.SetActive(true);
            Text txt_get_need =  btn_get.transform.Find("Image").Find("Text").GetComponent<Text>();
            txt_get_need.text = NeedZhuanshi.ToString();
        }
    }

    public void ClickEvent()
    {
        // Clicks with no callback assigned are ignored apart from the log line.
        if( onClickCallBack != null)
        {
            onClickCallBack(this);
        }
        Debug.Log("click zhichancell");
    }

}
