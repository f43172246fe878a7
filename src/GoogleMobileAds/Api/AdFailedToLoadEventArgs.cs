namespace GoogleMobileAds.Api {
  using System;

  /// <summary>
  /// Ad failed to load event args.
  /// </summary>
  public class AdFailedToLoadEventArgs : EventArgs {

    /// <summary>
    /// The reason text reported when an ad fails to load.
    /// </summary>
    public string Message { get; set; }
  }
}
