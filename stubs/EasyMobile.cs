// Stand-in for the EasyMobile ad plug-in: an ad service, not rebuilt. No ad is shown, and a
// rewarded ad completes at once.
using System;

namespace EasyMobile
{
    public enum RewardedAdNetwork { None }

    public class AdLocation
    {
        public static readonly AdLocation Default = new AdLocation();
    }

    public static class AdManager
    {
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;

        public static void ShowInterstitialAd() { }

        /// <summary>
        /// Raises RewardedAdCompleted for each subscriber, as a watched ad would.
        /// </summary>
        public static void ShowRewardedAd() => RewardedAdCompleted?.Invoke(RewardedAdNetwork.None, AdLocation.Default);

        internal static void Reset() => RewardedAdCompleted = null;
    }
}
