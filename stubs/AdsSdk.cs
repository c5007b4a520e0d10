// Stand-in for the ad SDK (ad service, not rebuilt). There is no ad network here: a cell never becomes
// ready, loading reports a load error and playing reports a play error. The game's own free-ad path in
// AdsManager.PlayAds is what plays ads.
public enum AdsType
{
    AdsType_rewardVideo,
}

public enum AdsState
{
    AdsState_none,
    AdsState_loadError,
    AdsState_playOk,
    AdsState_playError,
    AdsState_close,
}

public delegate void AdsLoadPlayDelegate(AdsCellInfo cellInfo, AdsState state);

public class AdsCellInfo
{
    public AdsLoadPlayDelegate myloadPlayEvent;

    public AdsCellInfo(AdsType type, string codeId)
    {
    }

    public void Ready()
    {
        if (myloadPlayEvent != null)
        {
            myloadPlayEvent(this, AdsState.AdsState_loadError);
        }
    }

    public bool IsReday()
    {
        return false;
    }

    public void Play()
    {
        if (myloadPlayEvent != null)
        {
            myloadPlayEvent(this, AdsState.AdsState_playError);
        }
    }

    public void DisposeAds()
    {
    }

    public int GetStateLvl()
    {
        return 0;
    }
}
