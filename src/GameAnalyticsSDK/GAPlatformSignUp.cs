/*
 * Enumerates the two platforms without a None entry, numbered from zero.
 */
namespace GameAnalyticsSDK {
    public enum GAPlatformSignUp {
        /// <summary>
        /// iOS is zero here but one in GAPlatform, so converting between the enums by number shifts
        /// the platform.
        /// </summary>
        iOS = 0,
        Android = 1,
    }
}
