// Stand-in for the ads plug-in's InterstitialAd: loads at once, and Show plays it to the end.
namespace GoogleMobileAds.Api {
  using System;
  using GoogleMobileAds.Common;

  public class InterstitialAd {
    // Set by the host so that no ad loads: LoadAd then raises OnAdFailedToLoad.
    public static bool noFill;

    private bool loaded;

    public event EventHandler<EventArgs> OnAdLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdClosed;

    public InterstitialAd(string adUnitId) {
    }

    public void LoadAd(AdRequest request) {
      if (noFill) {
        loaded = false;
        AdFailedToLoadEventArgs args = new AdFailedToLoadEventArgs();
        args.Message = "No fill";
        EventRaiser.Raise(OnAdFailedToLoad, this, args);
        return;
      }
      loaded = true;
      EventRaiser.Raise(OnAdLoaded, this, EventArgs.Empty);
    }

    public bool IsLoaded() {
      return loaded;
    }

    // The viewer watches the whole ad: it closes at once.
    public void Show() {
      if (!loaded) {
        return;
      }
      loaded = false;
      EventRaiser.Raise(OnAdClosed, this, EventArgs.Empty);
    }

    public void Destroy() {
      loaded = false;
    }
  }
}
