// Stand-in for the ads plug-in's MobileAds: initialization only prints the app id.
namespace GoogleMobileAds.Api {
  using UnityEngine;

  public class MobileAds {
    public static void Initialize(string appId) {
      Debug.Log("MobileAds initialized: " + appId);
    }
  }
}
