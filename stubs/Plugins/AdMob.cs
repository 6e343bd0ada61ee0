// Stand-in of the AdMob plug-in (GoogleMobileAds.Api: BannerView, InterstitialAd, AdRequest, AdSize,
// AdPosition) as the game's scripts call it. Written from those callers. A banner shows once loaded and
// keeps its visibility; an interstitial is loaded after LoadAd, and Show shows it and raises AdClosed
// (the user closed it). The ads made since boot are kept on a GameObject, so they go with the engine's reset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	internal class AdsRecord : MonoBehaviour
	{
		static AdsRecord current;

		internal List<BannerView> banners = new List<BannerView>();
		internal List<InterstitialAd> interstitials = new List<InterstitialAd>();
		internal int interstitialsShown;

		internal static AdsRecord Get()
		{
			if (current == null)
			{
				GameObject holder = new GameObject("GoogleMobileAds");
				DontDestroyOnLoad(holder);
				current = holder.AddComponent<AdsRecord>();
			}
			return current;
		}
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		// What tests read: the banners made since boot, newest last.
		public static List<BannerView> Created
		{
			get { return AdsRecord.Get().banners; }
		}

		public string AdUnitId { get; private set; }
		public AdPosition Position { get; private set; }
		public bool IsShown { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			AdUnitId = adUnitId;
			Position = position;
			AdsRecord.Get().banners.Add(this);
		}

		public void LoadAd(AdRequest request)
		{
			IsShown = true;
			Debug.Log("AdMob: banner " + AdUnitId + " loaded and shown at " + Position);
		}

		public void Show()
		{
			IsShown = true;
			Debug.Log("AdMob: banner " + AdUnitId + " shown");
		}

		public void Hide()
		{
			IsShown = false;
			Debug.Log("AdMob: banner " + AdUnitId + " hidden");
		}
	}

	public class InterstitialAd
	{
		// What tests read: the interstitials made since boot (newest last) and how many were shown.
		public static List<InterstitialAd> Created
		{
			get { return AdsRecord.Get().interstitials; }
		}

		public static int ShownCount
		{
			get { return AdsRecord.Get().interstitialsShown; }
		}

		bool loaded;

		public string AdUnitId { get; private set; }
		public bool IsDestroyed { get; private set; }

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
			AdsRecord.Get().interstitials.Add(this);
		}

		public void LoadAd(AdRequest request)
		{
			loaded = !IsDestroyed;
			Debug.Log("AdMob: interstitial " + AdUnitId + (loaded ? " loaded" : " destroyed, not loaded"));
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				Debug.Log("AdMob: interstitial " + AdUnitId + " not loaded, not shown");
				return;
			}
			loaded = false;
			AdsRecord.Get().interstitialsShown++;
			Debug.Log("AdMob: interstitial " + AdUnitId + " shown and closed");
			if (AdClosed != null)
			{
				AdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			IsDestroyed = true;
			loaded = false;
			Debug.Log("AdMob: interstitial " + AdUnitId + " destroyed");
		}
	}
}
