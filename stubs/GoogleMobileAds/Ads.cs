// Stand-in for the ad network's API classes (no ad network is reachable here): a request fills an
// ad at once, and showing one prints which ad unit was shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddKeyword(string keyword)
			{
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		private readonly string adUnitId;
		private AdRequest loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = request; }
		public bool IsLoaded() { return loaded != null; }

		public void Show()
		{
			if (loaded != null)
			{
				Console.WriteLine("Interstitial ad shown: " + adUnitId);
				loaded = null;
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class BannerView
	{
		private readonly string adUnitId;
		private AdRequest loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		/// <summary>A loaded banner shows at once.</summary>
		public void LoadAd(AdRequest request)
		{
			loaded = request;
			Show();
		}

		public void Show()
		{
			Console.WriteLine((loaded != null ? "Banner ad shown: " : "Banner ad not loaded: ") + adUnitId);
		}

		public void Hide()
		{
			Console.WriteLine("Banner ad hidden: " + adUnitId);
		}
	}
}
