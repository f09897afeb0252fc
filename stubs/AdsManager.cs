// Stand-in for the ads and in-app purchase manager: no ad network or store is reached. Each call prints the
// one line that names what it would show or hide; a purchase is always answered unpaid and grants nothing.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void HideBanner_StartApp() { MonoBehaviour.print("ad: banner hidden"); }
    public void ShowBannerAtTop_StartApp() { MonoBehaviour.print("ad: banner shown at top"); }
    public void ShowBannerAtBottom_StartApp() { MonoBehaviour.print("ad: banner shown at bottom"); }
    public void HideNativeAd_FB() { MonoBehaviour.print("ad: native ad hidden"); }
    public void ShowNativeAd_FB() { MonoBehaviour.print("ad: native ad shown"); }
    public void ShowAppLovin() { MonoBehaviour.print("ad: interstitial shown"); }
    public void QuitAd_BackPressAd_Applovin_Startapp() { MonoBehaviour.print("ad: quit interstitial shown"); }
    public void LevelSelectionAd_LoadingAd_Admob_FaceBook() { MonoBehaviour.print("ad: loading interstitial shown"); }
    public void CompleteAd_FaceBook_Admob_Applovin_StartAppIntertitial() { MonoBehaviour.print("ad: level complete interstitial shown"); }
    public void PauseAd_Unity_Heyzapp_FaceBook_admob_applovin_Startapp() { MonoBehaviour.print("ad: pause interstitial shown"); }
    public void FailAd_Heyzapp_FaceBook_Admob_Applovin_Startapp() { MonoBehaviour.print("ad: level fail interstitial shown"); }

    public void InAppPurchase(string productId)
    {
        MonoBehaviour.print("purchase " + productId + ": not paid, nothing granted");
    }
}
