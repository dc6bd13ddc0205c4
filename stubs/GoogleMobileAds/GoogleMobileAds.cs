// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an ad service is not rebuilt.
// It logs what it is asked; LoadAd raises AdLoaded, an interstitial's Show raises AdOpened, AdClosing, AdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }

    public enum Gender { Male }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize Leaderboard = new AdSize("Leaderboard");
        readonly string size;
        AdSize(string size) { this.size = size; }
        public override string ToString() => size;
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class AdBase
    {
        readonly string kind;
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        protected AdBase(string kind) { this.kind = kind; }

        protected void Log(string what) => Debug.Log("[Ads] " + kind + " " + what);

        public void LoadAd(AdRequest request)
        {
            Log("LoadAd");
            Loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected bool Loaded { get; set; }

        protected void RaiseShown()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => Log("Destroy");
    }

    public class BannerView : AdBase
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("Banner") => Log("created, " + adSize + " at " + position);
        public void Show() => Log("Show");
        public void Hide() => Log("Hide");
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) : base("Interstitial") { }
        public bool IsLoaded() => Loaded;
        public void Show()
        {
            Log("Show");
            Loaded = false;
            RaiseShown();
        }
    }
}
