// Stand-in for the ads plug-in's MobileAds: initialization only records the app id.
namespace GoogleMobileAds.Api {
  using UnityEngine;

  public class MobileAds {
    public static string AppId {
      get; private set;
    }

    public static void Initialize(string appId) {
      AppId = appId;
      Debug.Log("MobileAds initialized: " + appId);
    }
  }
}
