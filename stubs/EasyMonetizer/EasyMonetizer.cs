// Stand-in for the EasyMonetizer ad service (not the service): network ads print what they would
// show, a rewarded video is always ready and completes at once, and Heyzap has no ad. House
// ("Raven") ads come from RavenAds.json beside the program, which stands for the cross-promo
// server's answer; showing one puts up the game's own ad view for an entry of that type.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BrireLio.EasyMonetizer
{
	public class EasyMonetizer : MonoBehaviour
	{
		public static EasyMonetizer Instance;
		public static event Action OnRewardedVideoCompleted;

		/// <summary>The cross-promo server's answer: {"AdsData":[...AdLink...]}.</summary>
		public static string ServerAnswerFile = Path.Combine(AppContext.BaseDirectory, "RavenAds.json");

		InterstitialAdFunctionality interstitialView;
		IconAdFunctionality iconView;
		NativeAdFunctionality nativeView;

		void Awake()
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public void ShowInterstitialAd(int index)
		{
			Console.WriteLine("[Ads] network interstitial, sequence " + index);
		}

		public void ShowBannerAd(int index)
		{
			Console.WriteLine("[Ads] banner " + index + " shown");
		}

		public void HideBannerAd()
		{
			Console.WriteLine("[Ads] banner hidden");
		}

		public void ShowNativeAd(int index)
		{
			Console.WriteLine("[Ads] network native ad, sequence " + index);
		}

		public void HideNativeAd()
		{
			Console.WriteLine("[Ads] network native ad hidden");
		}

		public void ShowConsentDialogue()
		{
			Console.WriteLine("[Ads] consent dialogue shown");
		}

		public bool ShowHeyzapInterstitialAd()
		{
			return false;
		}

		public bool IsRewardedVideoAvailable(int index)
		{
			return true;
		}

		public void ShowRewardedVideoAd(int index)
		{
			Console.WriteLine("[Ads] rewarded video " + index + " watched");
			if (OnRewardedVideoCompleted != null)
			{
				OnRewardedVideoCompleted();
			}
		}

		public bool ShowRavenInterstitialAd()
		{
			AdLink ad = HouseAd("Interstitial");
			if (ad == null)
			{
				return false;
			}
			GameObject view = HouseAdView("RavenInterstitial", ad);
			GameObject dismiss = new GameObject("DismissAd");
			dismiss.transform.SetParent(view.transform);
			dismiss.SetActive(false);
			interstitialView = view.AddComponent<InterstitialAdFunctionality>();
			dismiss.AddComponent<Button>().onClick.AddListener(interstitialView.DismissAd);
			view.GetComponent<Button>().onClick.AddListener(interstitialView.OpenStoreLink);
			Engine.Set(interstitialView, "adAnim", view.AddComponent<Animator>());
			Engine.Set(interstitialView, "dismissButton", dismiss);
			Engine.Set(interstitialView, "dismissButtonDelay", 3f);
			interstitialView.AdData = ad;
			view.SetActive(true);
			interstitialView.ShowAd();
			return true;
		}

		public void ShowRavenIconAd()
		{
			AdLink ad = HouseAd("Icon");
			if (ad != null)
			{
				HideRavenIconAd();
				GameObject view = HouseAdView("RavenIcon", ad);
				iconView = view.AddComponent<IconAdFunctionality>();
				iconView.AdData = ad;
				view.GetComponent<Button>().onClick.AddListener(iconView.OpenStoreLink);
				view.SetActive(true);
			}
		}

		public void HideRavenIconAd()
		{
			if (iconView)
			{
				Destroy(iconView.transform.root.gameObject);
			}
		}

		public void ShowRavenNativeAd()
		{
			AdLink ad = HouseAd("Native");
			if (ad != null)
			{
				HideRavenNativeAd();
				GameObject view = HouseAdView("RavenNative", ad);
				nativeView = view.AddComponent<NativeAdFunctionality>();
				nativeView.AdData = ad;
				view.GetComponent<Button>().onClick.AddListener(nativeView.OpenStoreLink);
				view.SetActive(true);
			}
		}

		public void HideRavenNativeAd()
		{
			if (nativeView)
			{
				Destroy(nativeView.transform.root.gameObject);
			}
		}

		/// <summary>The first entry of the server's answer with this ad type, or null.</summary>
		static AdLink HouseAd(string adType)
		{
			return JsonHelper.FromJson<AdLink>(File.ReadAllText(ServerAnswerFile)).FirstOrDefault(ad => ad.adType == adType);
		}

		/// <summary>
		/// An inactive view under its own canvas: its image shows the ad, a tap on it is a button.
		/// </summary>
		static GameObject HouseAdView(string name, AdLink ad)
		{
			GameObject canvas = new GameObject(name + "Canvas");
			canvas.AddComponent<Canvas>();
			GameObject view = new GameObject(name + "Ad");
			view.SetActive(false);
			view.transform.SetParent(canvas.transform);
			view.AddComponent<Image>().sprite = new Sprite { name = ad.link };
			view.AddComponent<Text>().text = ad.advertisedAppName;
			view.AddComponent<Button>();
			Console.WriteLine("[Ads] house ad " + ad.advertisedAppName + " (" + ad.adType + ") shown");
			return view;
		}
	}
}
