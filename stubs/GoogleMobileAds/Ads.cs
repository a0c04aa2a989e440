// Stand-in for the ad network's API classes (no ad network is reachable here): a request fills an
// ad at once, and showing one prints which ad unit was shown.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		private List<string> keywords;
		private bool? childDirected;

		public class Builder
		{
			private readonly List<string> keywords = new List<string>();
			private bool? childDirected;

			public Builder AddKeyword(string keyword)
			{
				keywords.Add(keyword);
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				childDirected = tagForChildDirectedTreatment;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest { keywords = new List<string>(keywords), childDirected = childDirected };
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

		/// <summary>Whether the banner shows on the screen.</summary>
		private bool showing;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		/// <summary>A loaded banner shows at once.</summary>
		public void LoadAd(AdRequest request)
		{
			loaded = request;
			Show();
		}

		public void Show()
		{
			showing = loaded != null;
			Console.WriteLine((showing ? "Banner ad shown: " : "Banner ad not loaded: ") + adUnitId);
		}

		public void Hide()
		{
			showing = false;
			Console.WriteLine("Banner ad hidden: " + adUnitId);
		}
	}
}
