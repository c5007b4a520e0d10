/*
 * Static wrappers around PlayerPrefs for the sound flag, the selected avatar id and per-avatar
 * unlock flags, each stored under a fixed key or a key built from the id.
 */
using UnityEngine;

//封装游戏存储功能
public static class GameData
{
    //获取key值
     public static string GetSoundKey()
    {
        string name = "sound";
        return name;
    }
   
    //获取声音状态
    public static int GetSoundState()
    {
        // Sound defaults to on (1) when the key was never written.
        return PlayerPrefs.GetInt(GetSoundKey(),1);
    }


    //获取头像的key值
    public static string GetCurIconIdKey()
    {
          string name = "curIconId";
       return name;
    }

   
    //返回玩家当前使用的头像ID
     public static int GetCurIconId()
    {
        // Avatar id 0 is used until SetCurIconId stores another.
        return PlayerPrefs.GetInt(GetCurIconIdKey(),0);
    }

     //设置玩家当前使用的头像ID
      public static void SetCurIconId(int iconid)
    {
        PlayerPrefs.SetInt(GetCurIconIdKey(),iconid);
    }
    
    //获取头像的key值
    public static string GetIconKey(int iconId)
    {
        // The key is the id appended to "icon", e.g. id 5 gives "icon5".
        return "icon" + iconId;
    }

    // 获取状态
    public static int GetBgCellIsUnLock(int iconId)
    {
        int state = PlayerPrefs.GetInt(GetIconKey(iconId),0);
        // Ids 0 and 1 always report unlocked (1) whatever is stored; other ids read 0 until
        // SetBgCellIsUnLock writes a value.
        if(iconId == 0 || iconId == 1)
        {
            state = 1;
        }
        return state;
    }
    
    public static void SetBgCellIsUnLock(int iconId,int state)
    {
        PlayerPrefs.SetInt(GetIconKey(iconId),state);
    }

    // 设置声音状态
    public static void SetSoundState(int type)
    {
        PlayerPrefs.SetInt(GetSoundKey(),type);
    }

}
