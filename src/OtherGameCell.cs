/*
 * One entry in the list of games: UpdateInfo shows the name and icon, and ClickEvent opens the
 * link that matches the current platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherGameCell : MonoBehaviour
{
    private GameType gametype;
    public string gamename; 
    public string iconfile;
    public string url_tap;
    public string url_haoyou;
    public string url_ios;

    public void UpdateInfo()
    {
        Text txt_name = this.transform.Find("name").GetComponent<Text>();
        txt_name.text = gamename;

        // E.g. iconfile "icon-9" loads "othergame/icon-9". If no such sprite exists, the load
        // yields null and the image's sprite is cleared.
        string iconpath = string.Format("{0}{1}" ,"othergame/" , iconfile);
        Sprite icon = Resources.Load(iconpath,typeof(Sprite)) as Sprite;
        Image img_icon = this.transform.Find("icon").GetComponent<Image>();
        img_icon.sprite = icon;
    }

    public void ClickEvent()
    {
        MyPlatformType _platform = Game.Instance.PlatformType;
        string url = string.Empty;
        switch (_platform)
        {
            case  MyPlatformType.Platform_Tap:
            {
                url = url_tap;
                break;
            }
            case  MyPlatformType.Platform_Ios:
            {
                url = url_ios;
                break;
            }
            case  MyPlatformType.Platform_haouyou:
            {
                url = url_haoyou;
                break;
            }
            // Platform_4399 uses the same link field as Platform_Tap; any unlisted platform falls
            // through with an empty URL.
            case  MyPlatformType.Platform_4399:
            {
                url = url_tap;
                break;
            }
            default:
            {
                break;
            }
           
        }
        // An empty choice falls back to url_tap, so every platform ends up opening some link.
        if( url == string.Empty )
        {
            url = url_tap;
        }
        Application.OpenURL(url);
    }
}
