/*
 * Enumerates six banner placements; Top is zero and the rest follow in order.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
        {
            Top = 0,
            Bottom,
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight
        }
}
