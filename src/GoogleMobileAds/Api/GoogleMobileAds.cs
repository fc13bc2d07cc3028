/*
 * These enums give a user gender value and the single native-ad kind, CustomTemplate.
 */
namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    public enum Gender
    {
        Unknown,

        Male,

        Female
    }

    public enum NativeAdType
    {
        CustomTemplate
    }
}
