// Stand-in for the ad service's interstitial script: no ad is loaded or shown; the call only
// writes the trace line where an interstitial ad would show.
public static class ReklamScript
{
    public static void InsterstitialGoster()
    {
        UnityEngine.Host.Trace("ad interstitial");
    }
}
