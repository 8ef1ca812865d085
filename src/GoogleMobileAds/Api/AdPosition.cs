namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad's prefered position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The value representing a banner placed at the top of the screen.
        /// </summary>
        Top = 0,
        /// <summary>
        /// The value representing a banner placed at the bottom of the screen.
        /// </summary>
        Bottom = 1
    };
}
