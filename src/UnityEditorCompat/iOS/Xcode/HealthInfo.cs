/*
 * Pairs the Info.plist device-capabilities key with the healthkit entry value.
 */
namespace UnityEditorCompat.iOS.Xcode
{
    class HealthInfo {
        internal static readonly string Key = "UIRequiredDeviceCapabilities";
        internal static readonly string Value = "healthkit";
    }
}
