/*
 * Enumerates platform values; None is zero, the default value of any unset field of this type.
 */
namespace GameAnalyticsSDK {
    public enum GAPlatform {
        None = 0,
        iOS = 1,
        Android = 2,
    }
}
