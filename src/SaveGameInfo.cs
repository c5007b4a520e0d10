/*
 * Repeating autosave event: every 120 s Run saves through GameDataManager and restarts its own
 * delay, so it never finishes.
 */
using UnityEngine;

public class SaveGameInfo : GameEvent
{
    public SaveGameInfo()
    {
        ResetTime();
    }

    public void ResetTime()
    {
        delayTime = 120f;
    }

    public override bool Run()
    {
        Game.GameDataManager.SaveGame();
        Debug.Log("自动备份存档");
        ResetTime();
        return true;
    }


   
}
