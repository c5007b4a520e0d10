/*
 * Check event queued on each EnterGame. The constructor picks a first delay from the stored
 * PirateLvl and a random roll. Run compares the ZhuanShi count, ShengWang, money and level against
 * the number of watched ads, marks the save with SetPirate(2) when a rule matches, and then shows
 * a popup whose only button opens the platform's game URL, saves and quits. If nothing matches, it
 * reschedules itself 5 to 19 s later.
 */
using BigInteger2;
using UnityEngine;

public class TestInfo : GameEvent
{
    public TestInfo()
    {
        // The 70 s value is always replaced. PirateLvl 2 or more rechecks after 5 to 14 whole
        // seconds (integer Range excludes 15); otherwise 80% of rolls wait 150 to 250 s and the
        // rest 290 to 450 s.
        delayTime = 70f;
        if(2 <= Game.GameDataManager.PirateLvl())
        {
            delayTime = UnityEngine.Random.Range(5,15);
        }else if(UnityEngine.Random.Range(0,100) < 80)
        {
            delayTime = UnityEngine.Random.Range(150f,250f);
        }
        else
        {
            delayTime = UnityEngine.Random.Range(290f,450f);
        }
    }

    public override bool Run()
    {
        Debug.Log("盗版检测！！！");

        int plvl = (int)Game.GameDataManager.PersonLvl;
        int playAdsCount = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
        int zhunshinum = Game.GameDataManager.GetZhunshiNum();
        int shengwang = (int)Game.GameDataManager.PersonShengWang;
        BigInteger money = Game.GameDataManager.GetPersionMoney();

        bool isDB = false;
        // A stored PirateLvl of 1 or more flags the player without writing the mark again.
        if(1 <= Game.GameDataManager.PirateLvl())
        {
            isDB = true;
        }

        // Each rule pairs a large balance with few watched ads and a low level: over 5000
        // ZhuanShi, or over 50000 ShengWang, with under 50 ads and level below 3; or money of at
        // least 8888888888 with level 2 or below and under 20 ads.
        if(5000 < zhunshinum && playAdsCount < 50 && plvl < 3)
        {
            isDB = true;
            Game.GameDataManager.SetPirate(2);
        }
        
        if(!isDB && 50000 < shengwang && playAdsCount < 50 && plvl < 3)
        {
            isDB = true;
            Game.GameDataManager.SetPirate(2);
        }

        if(!isDB)
        {
            BigInteger num = new BigInteger("8888888888",10);
            if(plvl <= 2 && num <= money && playAdsCount < 20)
            {
                isDB = true;
                Game.GameDataManager.SetPirate(2);
            }
        }

        if(isDB)
        {
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(128);
            info.des = string.Format(LgManager.GetLgById(126),GlobaleData.GetQQString());
            info.btnTitle[0] = LgManager.GetLgById(127);
            // There is no close button and delayTime is not reset, so the popup is shown again on
            // later steps until its button is pressed.
            info.isShowClose = false;
            info.onClickEvent = TestBox;
            Game.Instance.PopBox.Show(info);
        }else
        {
            // Not flagged: the check runs again after 5 to 19 whole seconds, and the event never
            // ends on this path.
            delayTime = UnityEngine.Random.Range(5,20);
        }
    
        return true;
    }

    int TestBox(int type)
    {
        string url = GlobaleData.GetGameURl(Game.Instance.PlatformType);
        Application.OpenURL(url);
        IsDone = true;

        // The game is saved and then quit right after the URL is opened.
        Game.GameDataManager.SaveGame();
        GlobaleData.QuitGame();

        return 0;
    }
}
