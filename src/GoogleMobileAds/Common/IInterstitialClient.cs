/*
 * Contract for a platform interstitial client. CreateInterstitialAd sets up the ad for a unit ID,
 * LoadAd requests content, IsLoaded reports readiness, and ShowInterstitial displays it. Load,
 * open, close and leave-application outcomes are raised as events, and DestroyInterstitial tears
 * the ad down.
 */
using System;

using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
