// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), an ad service that cannot be
// had here: only the members that AdmobManager calls. It answers on the next frame; a load succeeds
// for a well-formed AdMob unit id and fails for any other. It prints each load, failure, show and destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds {

        /// <summary>
        /// Does nothing in this stub, unlike the plug-in, which starts the Mobile Ads SDK.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest {

        public Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build() { return request; }
        }
    }

    public class AdSize { public static readonly AdSize Banner = new AdSize(); }

    public enum AdPosition { Bottom }

    /// <summary>
    /// Carries no Type or Amount, unlike the plug-in's Reward.
    /// </summary>
    public class Reward : EventArgs { }

    public class Ad {

        public AdRequest request;
        protected string adUnitId;
        bool loaded;
        public event EventHandler OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed;

        protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

        public bool IsLoaded() { return loaded; }

        public void Destroy() { Console.WriteLine(GetType().Name + " destroyed"); }

        public void LoadAd(AdRequest request)
        {
            this.request = request;
            // Throws here when the request has no npa extra, while the plug-in accepts any
            // request.
            Console.WriteLine(GetType().Name + " load " + adUnitId + " npa=" + request.extras["npa"]);
            Later(() =>
            {
                loaded = Regex.IsMatch(adUnitId, @"^ca-app-pub-\d+/\d+$");
                if (!loaded) Console.WriteLine(GetType().Name + " failed to load");
                (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
            });
        }

        public virtual void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine(GetType().Name + " shown");
            Later(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Watched();
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        protected virtual void Watched() { }

        static void Later(Action answer) { Frames.Run(null, NextFrame(answer), false); }

        static IEnumerator NextFrame(Action answer)
        {
            yield return null;
            answer();
        }
    }

    public class BannerView : Ad {

        AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { this.position = position; }

        public override void Show() { Console.WriteLine("BannerView shown at " + position); }
    }

    public class InterstitialAd : Ad {

        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }

    public class RewardBasedVideoAd : Ad {

        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
#pragma warning disable 67
        public event EventHandler OnAdStarted, OnAdLeavingApplication;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base(null) { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            LoadAd(request);
        }

        protected override void Watched()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
