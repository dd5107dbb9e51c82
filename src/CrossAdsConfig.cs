// Plain data: cross-promotion and interstitial switches.
public class CrossAdsConfig
{
    public bool googlePlus;
    public bool interShow;
}
