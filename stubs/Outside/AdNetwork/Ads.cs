// Stand-in for the ad network SDK under the game's AdsManager: shows no ads, prints what it would show.
using System;

namespace AdNetwork
{
    public static class Ads
    {
        public static bool RewardedReady = true;
        public static int InterstitialsShown;

        // Calls back true when a rewarded video was ready (and watched to the end), false when none was.
        public static void ShowRewarded(Action<bool> onFinished)
        {
            Console.WriteLine(RewardedReady ? "Ad: rewarded video shown" : "Ad: rewarded video not ready");
            onFinished(RewardedReady);
        }

        public static void ShowInterstitial()
        {
            InterstitialsShown++;
            Console.WriteLine("Ad: interstitial shown");
        }

        public static void Reset() { RewardedReady = true; InterstitialsShown = 0; }
    }
}
