/*
 * Event data carrying the message that describes why an ad failed to load.
 */
namespace GoogleMobileAds.Api {
  using System;

  public class AdFailedToLoadEventArgs : EventArgs {
    public string Message {
      get; set;
    }
  }
}
