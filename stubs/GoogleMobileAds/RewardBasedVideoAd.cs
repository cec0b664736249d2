// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api), which is not rebuilt: a blank
// rewarded video that is loaded by LoadAd and, a few frames after Show, rewards and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;
        int framesToEnd;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                    Engine.AddFrameHook(instance.Step, () => instance = null);
                }
                return instance;
            }
        }

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            framesToEnd = 3;
        }

        void Step()
        {
            if (framesToEnd == 0 || --framesToEnd > 0) return;
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
