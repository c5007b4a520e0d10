/*
 * One-shot popup event shown 0.1 s after it is queued. Whichever button closes it, the event ends
 * and ChengJiuM.AddOuYuKakaCount and SellAllGoods are called. Only button 0 also calls
 * LoadUI.GameClick.
 */
using UnityEngine;

public class SolvaBexComeEvent : GameEvent
{
	public SolvaBexComeEvent()
    {
        delayTime = 0.1f;
    }

    public override bool Run()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(102);
        info.des = string.Format(LgManager.GetLgById(103),"模拟经营:我的酒店");
        info.btnTitle[0] = LgManager.GetLgById(104);
        info.isShowClose = true;
        info.onClickEvent = LookGame;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    int LookGame(int type)
    {
        IsDone = true;
        if (type == 0)
        {
            Game.Instance.LoadUI.GameClick();
        }

        Game.GameDataManager.ChengJiuM.AddOuYuKakaCount();
        Game.GameDataManager.SellAllGoods();
        return 0;
    }
}
