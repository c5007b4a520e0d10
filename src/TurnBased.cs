/*
 * Drives the game's timed logic from real time while the game state is not GAME_NONE. Each frame
 * UpdateEvent_Limit adds the real time since the last call to curStep. Once curStep passes 0.2
 * seconds, it passes curStep to Game.Instance.UpdateEvent and then clears it. Pausing, focus loss
 * and quit trigger a forced step, a save, or both.
 */
using UnityEngine;
using UnityEngine.UI;

//回合制的启动逻辑
public class TurnBased : MonoBehaviour, IGameManager
{
    private float curStep;
    private float inittime;
    private long checkTime;
    public void ResetCheck()
    {
        checkTime = 0;
    }
    public void Reset()
    {
        curStep = 0.0f;
        inittime = Time.realtimeSinceStartup;
    }


    public void InitInfo()
    {
        Reset();
        ResetCheck();
    }

    void UpdateEvent_Limit(bool isforceupdate)
    {
        // inittime is set at the end of each call, so this adds only the real time since the
        // previous call.
        curStep += Time.realtimeSinceStartup - inittime;
        // A frame longer than 2 seconds, outside a forced update, calls SetPirate(1) and drops the
        // built-up time to 0.01.
        if (!isforceupdate && 2.0f < Time.deltaTime)
        {
            Debug.Log("使用加速器");
            Game.GameDataManager.SetPirate(1);
            curStep = 0.01f;
        }
        inittime = Time.realtimeSinceStartup;

        float logic_step = 0.2f;
        if (logic_step < curStep || isforceupdate)
        {
            // Game.Instance gets the full built-up time, while GameEventM always gets the fixed
            // 0.2; with curStep at 0.35 the extra 0.15 reaches only Game.Instance.
            Game.Instance.UpdateEvent(curStep);
            if (!Game.Instance.PopBox.IsShowIng()
                && !Game.Instance.GuaJiUI.IsShowIng()
                && !Game.Instance.SignInUI.IsShowIng()
                && !Game.Instance.InputUI.IsShowIng()
                && !Game.Instance.RemoveadsUI.IsShowIng())
            {
                // Game events advance only while none of these five panels is open.
                Game.GameDataManager.GameEventM.UpdateEvent(logic_step);
            }
            curStep = 0;
        }
    }
    bool IsEffective()
    {
        if (Game.GAME_NONE == Game.Instance.GetGameState())
        {
            return false;
        }
        return true;
    }
    void Update()
    {
        if (!IsEffective())
        {
            return;
        }
        UpdateEvent_Limit(false);
    }
    void OnApplicationPause(bool pause)
    {
        if (!IsEffective())
        {
            return;
        }
        if (pause)
        {
            Debug.Log("暂停");
            ResetCheck();
        }
        else
        {
            Debug.Log("运行");
            ResetCheck();
            // Returning from pause forces a step, so the time spent paused is passed on as one
            // large curStep.
            UpdateEvent_Limit(true);
        }
    }

    int OffLineRevenueBox(int type)
    {
        return 0;
    }


    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            ResetCheck();
        }
        else
        {
            if (!IsEffective())
            {
                return;
            }
            ResetCheck();
            // Saves when focus is lost, since the app may be closed without a later callback.
            Game.GameDataManager.SaveGame();
        }
    }


    /// <summary>
    /// 应用程序关闭
    /// </summary>
    void OnApplicationQuit()
    {

        if (!IsEffective())
        {
            return;
        }
        // A final forced step applies the remaining time before the save.
        UpdateEvent_Limit(true);
        Game.GameDataManager.SaveGame();
        Debug.Log("游戏退出了！！");
    }
}
