/*
 * Fetches the current time from web hosts by sending a request to each of several URLs at once and
 * reading the DATE header of each response. InitTime starts one coroutine per URL. Each coroutine
 * parses its header through GMT2Local and reports to OnNetWorkTimeDelEvent. That method invokes
 * the callback once: with success on the first good reply, or with failure after every URL has
 * failed. The first parsed time is stored with the realtimeSinceStartup reading taken at that
 * moment, so GetCurrentTime and GetDay can later extend it by elapsed real time without further
 * requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Globalization;
using DG.Tweening;


public class NetWorkTime : MonoBehaviour
{
    /// <summary>
    /// Cleared right after it is invoked, so success or failure is reported at most once per
    /// assignment, and later replies find it null.
    /// </summary>
    public NetWorkTimeDel onNetWorkTimeDelCallBack;
    [SerializeField]
    private string[] timeUrls = new string[] { "https://www.baidu.com",
                        "https://blog.csdn.net", "https://www.jianshu.com",
                        "https://github.com","https://www.sohu.com" };
    /// <summary>
    /// Counts failed replies since InitTime; failure is reported only when it reaches the number of
    /// URLs.
    /// </summary>
    private int curReqCount;
    private DateTime loginTime = DateTime.MinValue;
    /// <summary>
    /// Set by the first successful reply, so later successes don't move the stored time base.
    /// </summary>
    private bool isGetTime = false;
    private float gamebegintime = 0f;
    public void Init()
    {
    }
    public void InitTime()
    {
        // Reset before the coroutines start, because each failed reply increments it.
        curReqCount = 0;
        for (int index = 0, length = timeUrls.Length; index < length; index++)
        {
            StartCoroutine(GetNetworkTime(timeUrls[index]));
        }

    }

    IEnumerator GetNetworkTime(string url)
    {
        UnityWebRequest req = new UnityWebRequest(url);
        // Timeout in seconds, so a slow host ends as an error and counts as a failure instead of
        // waiting indefinitely.
        req.timeout = 3;
        yield return req.SendWebRequest();

        if (!req.isHttpError && !req.isNetworkError)
        {
            Dictionary<string, string> resHeaders = req.GetResponseHeaders();
            string key = "DATE";
            string value = null;
            if (resHeaders != null && resHeaders.ContainsKey(key))
            {
                resHeaders.TryGetValue(key, out value);
            }
            if (value == null)
            {
                Debug.Log("DATE is null");
                yield return null;

                OnNetWorkTimeDelEvent(-1);
                yield break;
            }


            DateTime dt = GMT2Local(value);

            string log = string.Format("url:{0} ; gmtdate:{1} ; beijin:{2}",
                        url, value, GMT2Local(value));
            Debug.Log(log);
            yield return null;

            // GMT2Local returns DateTime.MinValue when parsing fails, so that value is treated as
            // a failed reply.
            if (DateTime.Compare(dt, DateTime.MinValue) == 0)
            {
                OnNetWorkTimeDelEvent(-1);
            }
            else
            {
                if (!isGetTime)
                {
                    isGetTime = true;
                    loginTime = dt;
                    gamebegintime = Time.realtimeSinceStartup;
                }
                OnNetWorkTimeDelEvent(0);
            }
        }
        else
        {
            Debug.Log("server time orror : " + req.error);
            yield return null;
            OnNetWorkTimeDelEvent(-1);
        }
    }


    /// <summary>
    /// GMT时间转本地时间
    /// </summary>
    public DateTime GMT2Local(string gmt)
    {
        DateTime dt = DateTime.MinValue;

        try
        {
            string pattern = string.Empty;
            // A header with a numeric offset such as "+0000" has GMT removed and is parsed with
            // the zzz pattern; because GMT is gone, the next check then fails and that pattern
            // stands.
            if (gmt.IndexOf("+0") != -1)
            {
                gmt = gmt.Replace("GMT", string.Empty);
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
            }

            if (gmt.ToUpper().IndexOf("GMT") != -1)
            {
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
            }

            if (pattern != string.Empty)
            {
                // AdjustToUniversal yields UTC, then eight hours are added; e.g. "Mon, 01 Jan 2018
                // 16:00:00 GMT" becomes 2 Jan 2018 00:00:00.
                dt = DateTime.ParseExact(gmt, pattern, CultureInfo.InvariantCulture,
                      DateTimeStyles.AdjustToUniversal).AddHours(8);
            }
            else
            {
                dt = Convert.ToDateTime(gmt);
                Debug.LogError("pattern == null!");
            }
        }
        catch
        {
            // Any parse exception leaves dt at DateTime.MinValue, which the caller reads as
            // failure.
            Debug.LogError("GMT2Local catch");
        }
        return dt;
    }

    void OnNetWorkTimeDelEvent(int nCode)
    {

        if (nCode == 0)
        {
            if (onNetWorkTimeDelCallBack != null)
            {
                Debug.Log("获取时间成功 ");
                onNetWorkTimeDelCallBack(TimeState.state_success);
            }
            onNetWorkTimeDelCallBack = null;
        }
        else
        {
            // Only failures are counted; a success clears the callback instead.
            curReqCount += 1;
            int totalCount = timeUrls.Length;


            string sTag = string.Format("{0}/{1}", curReqCount, totalCount);
            if (curReqCount == timeUrls.Length)
            {
                if (onNetWorkTimeDelCallBack != null)
                {
                    onNetWorkTimeDelCallBack(TimeState.state_fail);
                }
                onNetWorkTimeDelCallBack = null;
                Debug.Log("全部失败 : " + sTag);
            }
            else
            {
                Debug.Log("失败次数 : " + sTag);
            }
        }
    }

    /// <summary>
    /// 获取跟当前时间间隔天数的时间
    /// </summary>
    /// <param name="day">指定间隔的天数</param>
    public DateTime GetDay(int day = 0)
    {
        // Adds whole days to the estimated current time and drops the time of day; e.g. day = -1
        // gives the start of yesterday.
        return GetCurrentTime().AddDays(day).Date;
    }

    public DateTime GetCurrentTime()
    {
        DateTime curTime = loginTime;
        // Seconds of real time since the first successful reply; added to loginTime to advance the
        // network time without another request.
        float cha = Time.realtimeSinceStartup - gamebegintime;
        curTime = curTime.AddSeconds(cha);

        return curTime;
    }

    public void CompareGameTime()
    {

        // The default string is used when nothing has been saved under this key; it is parsed with
        // the invariant culture.
        string savedTime = PlayerPrefs.GetString("SavedAfterDayTime", "11/30/2018 00:00:00 AM");
        DateTime lasttime = Convert.ToDateTime(savedTime, CultureInfo.InvariantCulture);
        // Compares today's date from the network estimate with the saved date, ignoring time of
        // day.
        int nRet = DateTime.Compare(GetDay(0), lasttime.Date);
        if (nRet < 0)
        {
            ;
        }
        else if (0 == nRet)
        {
            ;
        }
    }
}
