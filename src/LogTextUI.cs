/*
 * Shows a short message on top of other UI and hides it 2.5 seconds later. Init must run first to
 * find the "des" child text. Only LogType_normal uses the normal colour; error and good messages
 * share the other colour.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public enum LogType
{
    LogType_normal,
    LogType_error,
    LogType_good,
}
public class LogTextUI : MonoBehaviour , IUIManager
{
    private Text desText;

    public void Init()
    {
        desText = this.transform.Find("des").GetComponent<Text>(); 
        Hide();   
    }

    public void Show(string des , LogType type)
    {
        desText.text = des;
        if( type == LogType.LogType_normal )
        {
            desText.color = GlobaleData.GetUIColor(UIColor.biaotibai);
        }
        else
        {
            desText.color = GlobaleData.GetUIColor(UIColor.hongse1);
        }
        
        Show();

        //停几秒关闭
        string showid = "showId";
        // Killing any tween with this id cancels the pending hide from an earlier message, so a
        // new message always gets its full 2.5 seconds.
        DOTween.Kill(showid);
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(2.5f);
        seq.AppendCallback( ()=>{
            Hide();
        });
        seq.SetId(showid);
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        // Moving to the last sibling draws the message above other children of the same parent.
        this.transform.SetAsLastSibling();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
