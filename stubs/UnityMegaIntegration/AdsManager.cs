// Stand-in for UnityMegaIntegration's ads: no ad is shown, and a rewarded video is reported at once.
using System;
using UnityEngine;

namespace UnityMegaIntegration
{
    public enum RewardType { Coin }

    public enum RewardedVideoResult { Finished, Skipped, Failed }

    public class AdsManager : MonoBehaviour
    {
        public delegate void RewardedVideoCallBack(RewardType typeOfReward, RewardedVideoResult result, int value);

        public static event RewardedVideoCallBack rewardedVideoCallBack;

        public static AdsManager Instance;

        // What every video reports; only a test sets another.
        public RewardedVideoResult result = RewardedVideoResult.Finished;
        //-------------------------------------------------------
        void Awake()
        {
            Instance = this;
        }
        //-------------------------------------------------------
        public bool isAvailable_RewardedVideoAds()
        {
            return true;
        }
        //-------------------------------------------------------
        public void ShowRewardedVideo(RewardType typeOfReward, int value)
        {
            Console.WriteLine("Ads: rewarded video for " + value + " " + typeOfReward + ": " + result);
            rewardedVideoCallBack?.Invoke(typeOfReward, result, value);
        }
        //-------------------------------------------------------
        public void ShowUnity_SkipableVideo()
        {
            Console.WriteLine("Ads: a skippable video would show");
        }
    }
}
