/*
 * Keeps an ordered list of GameEvent objects and advances them on each update. Finished events are
 * dropped first, then events are stepped in insertion order until one reports that it acted.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEventManager : IGameManager
{
    List<GameEvent> gameEventList = new List<GameEvent>();

    public GameEventManager()
    {

    }

    public void InitInfo()
    {
        gameEventList.Clear();


        // InitInfo clears the list and seeds it with one ADSProfit whose first prompt comes after
        // 60 s.
        ADSProfit adsProfit = new ADSProfit(60.0f);
        gameEventList.Add(adsProfit);
     
    }

    //添加事件
    public void AddGameEvent(GameEvent gameevent)
    {
        gameEventList.Add(gameevent);
    }

    //移除事件
    public void RemoveGameEvent(GameEvent gameevent)
    {
        gameEventList.Remove(gameevent);
    }

     /// <summary>
     /// Returns the oldest queued event, or null when the list is empty, without removing it.
     /// </summary>
     public GameEvent TopGameEvent()
    {
        int count = gameEventList.Count;
        if(0 < count)
        {
            return gameEventList[0];
        }
        return null;
    }

    //移除所有事件
    public void RemoveAllEvent()
    {
        gameEventList.Clear();
    }

    //更新事件
    public bool UpdateEvent(float dt)
    {
      
       RmoveDoneEvent();

       // Count is read on each pass, so an event appended during another's Step is stepped in this
       // same pass. The first Step that returns true ends the pass, and later events are not
       // stepped, so their delays do not count down this update.
       for(int i=0;i<gameEventList.Count;i++)
        {
            var evant = gameEventList[i];
            if(!evant.IsDone)
            {
                bool result = evant.Step(dt);
                if(result)
                {
                    RmoveDoneEvent();
                    return result;
                }
            }
        }
        RmoveDoneEvent();
        return false;
    }

    //删除已经结束的事件
    void RmoveDoneEvent()
    {
        // Walks backwards so RemoveAt does not shift entries that are still to be checked.
        for(int i = gameEventList.Count-1;i >= 0;i--)
        {
            if(gameEventList[i].IsDone)
            {
                gameEventList.RemoveAt(i);
            }
        }
    }

}
