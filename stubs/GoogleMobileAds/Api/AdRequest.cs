// Stand-in for the ads plug-in's AdRequest: an empty request made by its Builder.
namespace GoogleMobileAds.Api {
  public class AdRequest {
    private AdRequest() {
    }

    public class Builder {
      public AdRequest Build() {
        return new AdRequest();
      }
    }
  }
}
