/*
 * Manages a set of reward-video ad slots, one per code ID, each created in Start and wired to
 * AdsLoadPlayEvent. PlayAds stores the caller's request and grants it at once while free ads
 * remain. Otherwise it plays the first ready slot and records the start time, or preloads every
 * slot and reports a load error. Slot events write their outcome into the shared palyAdsInfo and
 * end in PlayAdsFinish, so only one request is tracked at a time.
 */
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


//  广告管理
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Stamped when a slot starts playing; AdsEndHandle measures play length from it.
    /// </summary>
    private DateTime playAdsTime;
    /// <summary>
    /// The request being served; each PlayAds call replaces it, and slot events write their state
    /// into it.
    /// </summary>
    private PalyAdsInfo palyAdsInfo;

    public static AdsManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    [SerializeField]
    public Text information;
    private string adsappid = "YOUR_ADS_APP_ID";

    private string[] codeIdStr = new string[]
    {
        "YOUR_REWARD_VIDEO_CODE_ID_1",
        "YOUR_REWARD_VIDEO_CODE_ID_2"
    };

    List<AdsCellInfo> adsCellInfoList = new List<AdsCellInfo>();


    public void DisposeAds()
    {
        for (int i = 0; i < adsCellInfoList.Count; i++)
        {
            AdsCellInfo adsCellInfo = adsCellInfoList[i];

            adsCellInfo.DisposeAds();
        }
    }

    void Start()
    {
        // 创建2个清单
        for (int i = 0, n = codeIdStr.Length; i < n; i++)
        {
             string codeId = codeIdStr[i];
            AdsCellInfo adsCellInfo = new AdsCellInfo(AdsType.AdsType_rewardVideo, codeId);
            // Every slot reports through one handler, which tells them apart by its first
            // argument.
            adsCellInfo.myloadPlayEvent = AdsLoadPlayEvent;
            adsCellInfoList.Add(adsCellInfo);
        }

        Debug.Log("init ads");
    }

    /// <summary>
    /// playOk only marks success. The caller is told on playError, or on any unlisted state after a
    /// successful play.
    /// </summary>
    private void AdsLoadPlayEvent(AdsCellInfo cellInfo, AdsState state)
    {
        if (state == AdsState.AdsState_none)
        {
        }
        else if (state == AdsState.AdsState_loadError)
        {
            Debug.Log("！！！！加载广告错误");
        }
        else if (state == AdsState.AdsState_playOk)
        {
            palyAdsInfo.isPlayOk = true;

            palyAdsInfo.asdState = AdsState.AdsState_playOk;
        }
        else if (state == AdsState.AdsState_playError)
        {
            palyAdsInfo.asdState = AdsState.AdsState_playError;
            PlayAdsFinish();
        }
        else
        {
            // Only a play that reached playOk is scored and reported here; either way the slot is
            // then reloaded.
            if (palyAdsInfo.isPlayOk)
            {
                // 广告对局结构处理
                AdsEndHandle(cellInfo.GetStateLvl());

                palyAdsInfo.asdState = AdsState.AdsState_playOk;
                PlayAdsFinish();
            }

            cellInfo.Ready();
        }
    }

    private void AdsEndHandle(int statelvl)
    {
        int palyAdsCount = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();

        DateTime now = DateTime.Now;
        TimeSpan interval = now - playAdsTime;
        // A play is abnormal if it lasted under 10 seconds or the slot's state level is not 3.
        int ss = (int)interval.TotalSeconds;

        bool isAbnormal = false;

        // 对局异常
        if (ss < 10 || statelvl != 3)
        {
            isAbnormal = true;
            Game.GameDataManager.ChengJiuM.AddAbnormalPlayAdsCount();
        }

        // 对局异常判断
        if (20 <= palyAdsCount && isAbnormal)
        {
            int abnormalAdsCount = Game.GameDataManager.ChengJiuM.GetAbnormalPlayAdsCount();
            // Multiplying by 1.0f forces float division; integer division would give 0 for any
            // ratio below 1.
            float f = abnormalAdsCount / (palyAdsCount * 1.0f);

            if (0.5f < f)
            {
                Game.GameDataManager.SetPirate(99);
            }
        }
    }


    /// <summary>
    /// Returns two lowercase hex digits per hash byte, so 32 characters for MD5.
    /// </summary>
    string GetMD5Hash(MD5 md5Hash, string input)
    {
        // Convert the input string to a byte array and compute the hash. 
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        // Create a new Stringbuilder to collect the bytes 
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data  
        // and format each one as a hexadecimal string. 
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string. 
        return sBuilder.ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Asks each slot that is not yet ready to load, leaving ready ones untouched.
    /// </summary>
    public void Ready()
    {
        for (int i = 0; i < adsCellInfoList.Count; i++)
        {
            AdsCellInfo adsCellInfo = adsCellInfoList[i];
            if (!adsCellInfo.IsReday())
            {
                adsCellInfo.Ready();
            }
        }
    }

    public void CloseAds()
    {
        Debug.Log("closeAds");

        // 销毁广告
        DisposeAds();
    }

    public void PlayAds(PalyAdsInfo info, GameUAPP_Event type)
    {
        palyAdsInfo = info;

        palyAdsInfo.isPlayOk = false;

        bool isShowFreeADs = Game.GameDataManager.IsShowFreeADs();
        int freeADS = Game.GameDataManager.GetFreeADs();

        // With free ads left, the request is reported as played without showing an ad;
        // PlayAdsFinish then counts it and uses up one free ad.
        if (isShowFreeADs && 0 < freeADS)
        {
            palyAdsInfo.isPlayOk = true;
            palyAdsInfo.asdState = AdsState.AdsState_playOk;
            PlayAdsFinish();
            return;
        }

        GlobaleData.UAPPEvent(GameUAPP_Event.playads_click);

        for (int i = 0; i < adsCellInfoList.Count; i++)
        {
            AdsCellInfo adsCellInfo = adsCellInfoList[i];

            if (adsCellInfo.IsReday())
            {
                // The first ready slot wins, and the return stops any other slot from also
                // playing.
                adsCellInfo.Play();

                playAdsTime = DateTime.Now;
                GlobaleData.UAPPEvent(GameUAPP_Event.playads_all);
                GlobaleData.UAPPEvent(type);

                return;
            }
        }

        // 预加载广告
        Ready();

        palyAdsInfo.asdState = AdsState.AdsState_loadError;
        PlayAdsFinish();
    }

    private void PlayAdsFinish()
    {
        // The callback runs before the counters change, so it sees the counts from before this
        // play.
        if (palyAdsInfo.palyAdsCallBack != null)
        {
            palyAdsInfo.palyAdsCallBack(palyAdsInfo);
        }

        if (palyAdsInfo.asdState == AdsState.AdsState_playOk)
        {
            Game.GameDataManager.ChengJiuM.AddPlayAdsCount();
            Game.GameDataManager.ReducefreeAds();
        }

        // Any non-success state shows an error message in the log UI.
        if (palyAdsInfo.asdState != AdsState.AdsState_playOk)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetPlayAdsLog(palyAdsInfo.asdState),
                LogType.LogType_error);
        }
    }
}
