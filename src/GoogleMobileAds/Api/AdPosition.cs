namespace GoogleMobileAds.Api
{

    /// <summary>
    /// The position on the screen where the banner is shown.
    /// </summary>
    public enum AdPosition

    {
        Top = 0, Bottom = 1, TopLeft = 2, TopRight = 3, BottomLeft = 4, BottomRight = 5
    }

}
