// Stand-in for the ads plug-in's CustomNativeTemplateAd: nothing in the game reads one.
namespace GoogleMobileAds.Api {
  public class CustomNativeTemplateAd {
  }
}
