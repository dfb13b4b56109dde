// Stand-in for the mobile ad SDK (ads are not rebuilt here): it always has an ad to give.
// LoadAd raises AdLoaded, Show raises AdOpened, AdClosing and AdClosed, as a shown ad closed at once.
// No request leaves the machine; AdFailedToLoad and AdLeftApplication are never raised.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// What banners and interstitials share: the events and loading.
    /// </summary>
    public abstract class AdView
    {
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        protected bool loaded;
        protected bool destroyed;

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected void RaiseShown()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class BannerView : AdView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Shows the loaded ad once; it must be loaded again before the next show.
        /// </summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            RaiseShown();
        }
    }
}
