namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Represents the positions of a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Explicit values keep the numbers fixed if the members are reordered.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }
}
