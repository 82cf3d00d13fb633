// Stand-in for the ads plug-in's GoogleMobileAds.Common: raises an ad event if anyone listens.
namespace GoogleMobileAds.Common {
  using System;

  internal static class EventRaiser {
    internal static void Raise<T>(EventHandler<T> handler, object sender, T args) {
      if (handler != null) {
        handler(sender, args);
      }
    }
  }
}
