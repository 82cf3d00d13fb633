/*
 * Readiness of an ad network adapter, either not ready or ready.
 */
namespace GoogleMobileAds.Api {
    public enum AdapterState {
        NotReady,
        Ready
    }
}
