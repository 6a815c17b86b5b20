// Stand-in for the ad service: no ad is shown; an ad ends at once, played to the end unless a
// test has set the next one to end unfinished.

public enum AdsState
{
    AdsState_playOk,
    AdsState_notFinished,
}

public delegate void PalyAdsCallBack(PalyAdsInfo info);

public class PalyAdsInfo
{
    public PalyAdsCallBack palyAdsCallBack;
    public AdsState asdState;
}

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    /// <summary>How the next ad ends; set by a test only, and back to played after one ad.</summary>
    public AdsState NextState { get; set; } = AdsState.AdsState_playOk;

    public void Ready()
    {
    }

    public void PlayAds(PalyAdsInfo info)
    {
        info.asdState = NextState;
        NextState = AdsState.AdsState_playOk;
        info.palyAdsCallBack?.Invoke(info);
    }
}
