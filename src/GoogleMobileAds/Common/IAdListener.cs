namespace GoogleMobileAds.Common
{
    // Listener that is informed on ad events.
    internal interface IAdListener
    {
        // Informs the listener that an ad has loaded.
        void FireAdLoaded();

        // Informs the listener that an ad failed to load with an error message.
        void FireAdFailedToLoad(string message);

        // Informs the listener that an ad has been opened.
        void FireAdOpened();

        // Informs the listener that an ad is about to be closed.
        void FireAdClosing();

        // Informs the listener that an ad has been closed.
        void FireAdClosed();

        // Informs the listener that an ad has left the application.
        void FireAdLeftApplication();
    }
}
