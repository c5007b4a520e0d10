/*
 * Simple message popup. Init finds the title and context texts under the plane child and hides the
 * panel; Show(title, context) fills both texts and brings the panel to the front.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsUI : MonoBehaviour,IUIManager {
    

    private Text titleText;
    private Text contextText;
    public void Init()
    {
        var root = transform.Find("plane").transform;
        titleText = root.Find("title").GetComponent<Text>();
        contextText = root.Find("context").GetComponent<Text>();

        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Show(string title,string context)
    {
        // An empty title falls back to a default localized string.
        if(title == string.Empty)
        {
            title = LgManager.GetLgById(64);
        }
        titleText.text = title;
        contextText.text = context;
        Show();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        Hide();
    }

}
