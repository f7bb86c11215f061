/*
 * Holds one shared banner view and one interstitial ad, reachable from anywhere.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace AdMobControl
{
	public static class Views
	{
		public static BannerView bannerView;
		public static InterstitialAd interstitial;	
	}
}
