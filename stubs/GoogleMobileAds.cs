// Stand-in for the Google Mobile Ads types that src/GoogleMobileAds names only in signatures: empty.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdSize { }
    public enum AdPosition { }
    public class AdFailedToLoadEventArgs { }
    public class CustomNativeEventArgs { }
}
