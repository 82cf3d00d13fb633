/*
 * Event data carrying the error message when an ad operation fails.
 */
namespace GoogleMobileAds.Api {
  using System;

  public class AdErrorEventArgs : EventArgs {
    public string Message {
      get; set;
    }
  }
}
