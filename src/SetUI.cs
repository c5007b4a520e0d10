/*
 * Settings panel that shows the game version and a description line, switches background music
 * through the game singleton, and lets the player type a key code whose result text comes from
 * GlobaleData. Init must run first, because it finds the title, description and version texts by
 * child name and then hides the panel. Each time Show opens the panel, it clears the key input,
 * sets the prompt text and syncs the music toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUI : MonoBehaviour,IUIManager {

    [SerializeField]
    private Text versionText;

    private Text titleText;
    private Text desText;
    [SerializeField]
    private GameObject cdkNode;
    [SerializeField]
    private InputField cdkInputfield;
    [SerializeField]
    private Text cdkText;
    [SerializeField]
    private Toggle bgmToggle;

    public void SetCDKISShow(bool b)
    {
        cdkNode.SetActive(b);
    }

    public void CDKSureClick()
    {
        string str = cdkInputfield.text;
        string tagheader = "cdk";
        int headerlen = tagheader.Length;
        int keylen = GlobaleData.CDKLength();
        int taglen = headerlen + keylen;
        // The whole input must be exactly the header length plus the key length. For a key length
        // of 6 that is 9 characters; any other length shows an error and skips the lookup.
        if(taglen != str.Length)
        {
            cdkText.text = "error";
            return;
        }

        string keystr = string.Empty;
        // Copies the characters that follow the three-character header, so for a 9-character
        // input, positions 3 through 8 become the key.
        for (int i= headerlen; i < taglen; i++)
        {
            keystr += str[i];
        }
        Debug.Log("input key = " + keystr);

        string resultstr =  GlobaleData.GetServerStr(keystr);
        cdkText.text = resultstr;

    }

    public void UpdateBGMState()
    {
        bgmToggle.isOn = Game.Instance.IsPlayBGM();
    }

    public void SetBGMState(bool b)
    {
        Game.Instance.SetBGMState(bgmToggle.isOn);
    }

    public void Init()
    {

        titleText = transform.Find("title").GetComponent<Text>();
        desText = transform.Find("des").GetComponent<Text>();
        versionText = transform.Find("version").GetComponent<Text>();

        desText.text = string.Format("{0}\n{1}",LgManager.GetLgById(78), LgManager.GetJoinQQStr());

        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        versionText.text = GlobaleData.GetGameVersion();
        cdkInputfield.text = string.Empty;
        cdkText.text = "input key";

        UpdateBGMState();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }


}
