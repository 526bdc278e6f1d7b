// Stand-in for the game's ads, in-app billing and Facebook sign-in plug-in. A rewarded video counts
// as watched to its end; a purchase stays unpaid and the sign-in is refused.
using UnityEngine;

public enum RewardType_CaltaVo
{
    DoubleReward,
    Video
}

public enum PurchaseType_CaltaVo
{
    UnlockLevels,
    UnlockBikes
}

public class FacebookHandler_CaltaVo
{
    public enum SignIn
    {
        SHARE
    }
}

public class PluginManager : MonoBehaviour
{
    public static PluginManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowLevelCompletedInterstitialAd()
    {
        Debug.Log("PluginManager: no interstitial ad here");
    }

    public void MoreGames()
    {
        Debug.Log("PluginManager: no more games here");
    }

    public void ShowRewardedVideoAd(int id, RewardType_CaltaVo type)
    {
        Debug.Log("PluginManager: rewarded video " + type + " watched");
        if (type == RewardType_CaltaVo.DoubleReward)
        {
            Complete.ins.DoubleRewardSuccess();
        }
        if (type == RewardType_CaltaVo.Video)
        {
            Complete.ins.VideoSuccess();
        }
    }

    public void PurchaseProduct(int product)
    {
        Debug.Log("PluginManager: product " + (PurchaseType_CaltaVo)product + " not paid");
    }

    public void FacebookLogin(FacebookHandler_CaltaVo.SignIn action)
    {
        Debug.Log("PluginManager: Facebook sign-in refused");
    }
}
