/*
 * Plain data shapes. Three wrappers each pair a status flag with a payload: a list of game ads,
 * one game ad, or an ad config. A GameAd carries image and store links, a nested GameConfig with
 * version and force-update fields, and two textures for its small and full ads. AdmobConfig is
 * marked serializable so Unity can store it.
 */
using UnityEngine;

public class GameAdData
{
    public bool status;
    public GameAd[] data;
}

public class GameInfoData
{
    public bool status;
    public GameAd data;
}

public class AdmobConfigData
{
    public bool status;
    public AdmobConfig data;
}

[System.Serializable]
public class AdmobConfig
{
    public bool bannerShow;
    public bool interShow;
    public int showType;
    public int interNumberShow;
    public int interTimeShow;
    public string bannerId;
    public string interId;
}


public class GameConfig
{
    public int version;
    public bool forceUpdate;
    public string message;
    public string url;
}

public class GameAd
{
    public string _id;
    public string gameName;
    public string smallImageUrl;
    public string bigImageUrl;
    public string icon;
    public string url;
    public string gPlus;
    public GameConfig gameConfig;
    public bool adStatus;
    public bool isMoregame;
    public bool status;
    public Texture2D textureAdSmall;
    public Texture2D textureAdFull;
}
