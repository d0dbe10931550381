/*
 * Holds Apple entitlement keys as static strings, one small holder class per capability. Each
 * class exposes only a Key field, which names the entry that capability uses in an entitlements
 * property list.
 */
namespace UnityEditorCompat.iOS.Xcode
{
    class SiriEntitlements
    {
        internal static readonly string Key = "com.apple.developer.siri";
    }

    class ApplePayEntitlements
    {
        internal static readonly string Key = "com.apple.developer.in-app-payments";
    }

    class AudioEntitlements
    {
        /// <summary>
        /// Unlike the other keys here, this one has no reverse-DNS prefix.
        /// </summary>
        internal static readonly string Key = "inter-app-audio";   
    }

    class AssociatedDomainsEntitlements
    {
        internal static readonly string Key = "com.apple.developer.associated-domains";
    }

    class AppGroupsEntitlements
    {
        internal static readonly string Key = "com.apple.security.application-groups";
    }

    class HomeKitEntitlements
    {
        internal static readonly string Key = "com.apple.developer.homekit";
    }

    class HealthKitEntitlements
    {
        internal static readonly string Key = "com.apple.developer.healthkit";
    }

    class WirelessAccessoryConfigurationEntitlements
    {
        internal static readonly string Key = "com.apple.external-accessory.wireless-configuration";
    }
}
