/*
 * List cell for one ownable item. The owner sets IsGet, KeyIndex and Title, then calls UpdateInfo
 * to show the owned marker and the name. ClickEvent forwards each click to onClickCallBack,
 * passing the cell itself.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void MyClickCellDelegate(ZiChanCell cell);
public class ZiChanCell : MonoBehaviour
{

    public bool IsGet
    {
        get;
        set;
    }

    public int KeyIndex
    {
        get;
        set;
    }

    public string Title
    {
        get;
        set;
    }

    public MyClickCellDelegate onClickCallBack;

    public void UpdateInfo()
    {
        Transform trans = transform.Find("get");
        trans.gameObject.SetActive(IsGet);

        Text text = transform.Find("Text").GetComponent<Text>();
        text.text = Title;
    }

    public void ClickEvent()
    {

        if(onClickCallBack != null)
        {
            onClickCallBack(this);
        }

        Debug.Log("click zhichancell");
    }
}
