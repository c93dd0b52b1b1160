using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Reward is used to specify rewards to be used with the Google Mobile Ads
    /// SDK.
    /// </summary>
    public class Reward : EventArgs
    {
       
       /// <summary>
       /// Type starts as null and Amount as 0 until they are assigned.
       /// </summary>
       public Reward()
        {}

        //RewardedAd reward type.
        public string Type{ get; set; }

        //RewardedAd reward amount.
        public double Amount { get; set; }
    }
}
