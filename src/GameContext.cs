/*
 * Holds the cross-promotion config and supplies defaults when none is set. Whichever of the two
 * queries first finds it null creates a CrossAdsConfig but sets only its own flag, googlePlus
 * false or interShow true. The other flag keeps whatever value CrossAdsConfig starts with.
 */
using JsonFx.Json;
using UnityEngine;

public class GameContext : SingletonGame<GameContext>
{
    public  CrossAdsConfig crossAdConfig { get; set; }

    public bool HasShowUpgradeVersion { get; set; }

    public bool IsGooglePlus()
    {
        if (crossAdConfig == null)
        {
            crossAdConfig = new CrossAdsConfig();
            crossAdConfig.googlePlus = false;
            return crossAdConfig.googlePlus;
        }
        else
        {
            return crossAdConfig.googlePlus;
        }
    }

    public bool IsShowInter()
    {
        if (crossAdConfig == null)
        {
            crossAdConfig = new CrossAdsConfig();
            crossAdConfig.interShow = true;
            return crossAdConfig.interShow;
        }
        else
        {
            return crossAdConfig.interShow;
        }
    }
}
