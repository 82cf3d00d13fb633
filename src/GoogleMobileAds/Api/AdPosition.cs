/*
 * Screen positions an ad can be anchored to: the edges, the corners or the center.
 */
namespace GoogleMobileAds.Api {
    public enum AdPosition {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
