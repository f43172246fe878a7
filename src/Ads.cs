using StartApp;

/// <summary>
/// Full-screen ads through the ad SDK
/// </summary>
public static class Ads
{
    public static void ShowFullScreen()
    {
        StartAppWrapper.showAd();
        // The next ad is loaded at once, so it is ready for the next call.
        StartAppWrapper.loadAd();
    }
}
