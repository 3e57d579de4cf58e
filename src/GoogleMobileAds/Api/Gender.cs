namespace GoogleMobileAds.Api
{
    using UnityEngine;

    /// <summary>
    /// An enum containing possible genders.
    /// </summary>
    public enum Gender
    {
        Unknown = 0, Male = 1, Female = 2
    }
}
