/*
 * Static routing layer that decides which interstitial, banner, icon or native ad to request from
 * EasyMonetizer.Instance for a scene. ShowAds is the entry point: it checks the global
 * advertisement setting and the device check, then hands off to ShowAdvertisement (network
 * interstitial), ShowHouseAdvertisement (house ads with a network fallback),
 * ShowBothAdvertisements (alternating) or ShowHouseAdvertisementConditional (a house ad every few
 * calls). The alternating and conditional paths keep their position in counters on
 * SaveData.Instance and write them out only when a counter wraps. SaveData.Instance must be set
 * before any method that reads RemoveAds is called, and the flag set by PermenantRemoveAds
 * suppresses later interstitials, banners and ShowRavenNativeAd.
 */
using BrireLio.EasyMonetizer;
using UnityEngine;

public class AdsManager
{
    /// <summary>
    /// When IsAmazonDevice is true, enableAd and adType are ignored and a network interstitial is
    /// requested directly; otherwise enableAd set to false routes to the counter-gated house ad
    /// instead of showing nothing.
    /// </summary>
    public static void ShowAds(int id, bool enableAd, AdTypes adType, Scenes currentScene)
    {
        if (GDKSettings.IsAdvertisementsEnabled())
        {
            if (!GDKSettings.IsAmazonDevice())
            {
                if (enableAd)
                {
                    switch (adType)
                    {
                        case AdTypes.NetworkAd:
                            ShowAdvertisement(id, currentScene.ToString());
                            break;

                        case AdTypes.CrossPromo:
                            ShowHouseAdvertisement(id, currentScene.ToString());
                            break;

                        case AdTypes.Both:
                            ShowBothAdvertisements(id, currentScene.ToString());
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    ShowHouseAdvertisementConditional(id, currentScene.ToString());
                }
            }
            else
            {
                ShowAdvertisement(id, currentScene.ToString());
            }
        }
    }

    /// <summary>
    /// Requests the network interstitial for sequenceID, skipping it silently when RemoveAds is
    /// set; only a missing instance is logged, and SceneName is used only in the log text.
    /// </summary>
    public static void ShowAdvertisement(int sequenceID, string SceneName)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (!SaveData.Instance.RemoveAds)
            {
                Debug.Log("Show Advertisement Called ----------> Sequence ID : " + sequenceID + " | Scene : " + SceneName);
                EasyMonetizer.Instance.ShowInterstitialAd(sequenceID);
            }
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Tries the two house interstitials in order and falls back to the network interstitial when
    /// neither reports success; the banner is hidden only after a house ad is shown. When RemoveAds
    /// is set or cross-promotion is off nothing happens, not even the fallback.
    /// </summary>
    public static void ShowHouseAdvertisement(int sequenceID, string SceneName)
    {
        if (!SaveData.Instance.RemoveAds && GDKSettings.IsCrossPromoEnabled())
        {
            if (EasyMonetizer.Instance != null && EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
            {
                HideBanner();
                Debug.Log("Show House Advertisement (Heyzap) Called ----------> Scene : " + SceneName);
            }
            else if (EasyMonetizer.Instance != null && EasyMonetizer.Instance.ShowRavenInterstitialAd())
            {
                HideBanner();
                Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
            }
            else if (EasyMonetizer.Instance != null)
            {
                ShowAdvertisement(sequenceID, SceneName);
            }
            else
            {
                Debug.LogWarning("EasyAds Instance Not Found !");
            }
        }
    }

    /// <summary>
    /// Tries a house ad only on calls where RavenAdsConditionalCounter is a multiple of 5, with no
    /// network fallback. Starting from the default 1: counters 1 to 4 show nothing, 5 tries the
    /// house ads, and 6 wraps back to 1, so there is one attempt per six calls.
    /// </summary>
    public static void ShowHouseAdvertisementConditional(int sequenceID, string SceneName)
    {
        if (!SaveData.Instance.RemoveAds && GDKSettings.IsCrossPromoEnabled())
        {
            if (EasyMonetizer.Instance != null)
            {
                if ((SaveData.Instance.RavenAdsConditionalCounter % 5) == 0)
                {
                    if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement (Heyzap) Called ----------> Scene : " + SceneName);
                    }
                    else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                    }
                }

                // The post-increment compares the old value, so the test is true at 6; the counter
                // is then reset to 1 and saved. Increments between wraps stay in memory until
                // something else saves progress.
                if (SaveData.Instance.RavenAdsConditionalCounter++ > 5)
                {
                    SaveData.Instance.RavenAdsConditionalCounter = 1;
                    GDK_SaveLoad.SaveProgress();
                }
            }
            else
            {
                Debug.LogWarning("EasyAds Instance Not Found !");
            }
        }
    }

    /// <summary>
    /// Alternates between the network interstitial and house ads using RavenAdsCounter. From the
    /// default 1: a call at 1 is odd, so the network ad shows and the counter becomes 2; a call at
    /// 2 tries the house ads, then wraps to 1 and saves. With cross-promotion off, every call shows
    /// the network ad.
    /// </summary>
    public static void ShowBothAdvertisements(int sequenceID, string SceneName)
    {
        if (!SaveData.Instance.RemoveAds)
        {
            if (EasyMonetizer.Instance != null)
            {
                if ((SaveData.Instance.RavenAdsCounter % 2) == 0 && GDKSettings.IsCrossPromoEnabled())
                {
                    if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement Called ----------> Scene : " + SceneName);
                    }
                    else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                    }
                    else
                    {
                        // Falls back to the network ad when both house ads report failure.
                        ShowAdvertisement(sequenceID, SceneName);
                    }
                }
                else
                {
                    ShowAdvertisement(sequenceID, SceneName);
                }

                // An old value greater than 1 means this was the even call, so the counter resets
                // to 1 and is persisted.
                if (SaveData.Instance.RavenAdsCounter++ > 1)
                {
                    SaveData.Instance.RavenAdsCounter = 1;
                    GDK_SaveLoad.SaveProgress();
                }
            }
            else
            {
                Debug.LogWarning("EasyAds Instance Not Found !");
            }
        }
    }

    /// <summary>
    /// Shows the icon ad when cross-promotion is on; unlike the interstitial paths, RemoveAds is
    /// not checked here.
    /// </summary>
    public static void ShowIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            if (GDKSettings.IsCrossPromoEnabled())
            {
                Debug.Log("Show Banner Called ---------->");
                EasyMonetizer.Instance.ShowRavenIconAd();
            }
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    public static void DestroyIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy Icon Called ---------->");
            EasyMonetizer.Instance.HideRavenIconAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Requires RemoveAds off, an instance and cross-promotion on; only the missing instance is
    /// logged.
    /// </summary>
    public static void ShowRavenNativeAd()
    {
        if (!SaveData.Instance.RemoveAds)
        {
            if (EasyMonetizer.Instance != null)
            {
                if (GDKSettings.IsCrossPromoEnabled())
                {
                    Debug.Log("Show Native Called ---------->");
                    EasyMonetizer.Instance.ShowRavenNativeAd();
                }
            }
            else
            {
                Debug.LogWarning("EasyAds Instance Not Found !");
            }
        }
    }

    public static void HideRavenNativeAd()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Hide Native Called ---------->");
            EasyMonetizer.Instance.HideRavenNativeAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// index is passed to ShowBannerAd unchanged.
    /// </summary>
    public static void ShowBanner(int index)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (!SaveData.Instance.RemoveAds)
            {
                Debug.Log("Show Banner Called ---------->");
                EasyMonetizer.Instance.ShowBannerAd(index);
            }
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    public static void HideBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Hide Banner Called ---------->");
            EasyMonetizer.Instance.HideBannerAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Issues the same HideBannerAd call as HideBanner; only the log text differs.
    /// </summary>
    public static void DestroyBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy Banner Called ---------->");
            EasyMonetizer.Instance.HideBannerAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Not gated by RemoveAds or cross-promotion.
    /// </summary>
    public static void ShowNativeAd(int index)
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Show NativeAd Called ---------->");
            EasyMonetizer.Instance.ShowNativeAd(index);
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    public static void HideNativeAd()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy NativeAd Called ---------->");
            EasyMonetizer.Instance.HideNativeAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    public static void SceneLoadEvent(string CurrentScene)
    {
    }

    public static void SceneLoadEvent(string CurrentScene, int LevelIndex)
    {
    }

    public static void LevelCompletedEvent(int levelIndex)
    {
    }

    public static void LevelFailedEvent(int levelIndex)
    {
    }

    /// <summary>
    /// Hides the banner first, then sets the flag and saves progress so the flag is written out.
    /// </summary>
    public static void PermenantRemoveAds()
    {
        DestroyBanner();

        SaveData.Instance.RemoveAds = true;
        GDK_SaveLoad.SaveProgress();
    }
}
