using System;
using System.IO;
using System.Collections.Generic;
using VoxelBusters.Utility;
using UnityEngine;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

#if UNITY_EDITOR

using UnityEditor;
using UnityEditor.SceneManagement;
#endif

[HideMonoScript]
public class GDKSettings : ScriptableObject
{

	#region PROJECT_HEIRARCHY

	[VerticalGroup("Project", PaddingBottom = 5)]
	[FoldoutGroup("Project/PROJECT SETTINGS")]
	[BoxGroup("Project/PROJECT SETTINGS/Signature",false, false,0)]
	[ValidateInput("ValidateSignature", "Please provide your user signature !", InfoMessageType.Error)]
	public string UserSignature;

	[BoxGroup("Project/PROJECT SETTINGS/Project Information", true, false,0)]
	[DisplayAsString]
	public string ProjectName;

	[BoxGroup("Project/PROJECT SETTINGS/Project Information", true, false, 0)]
	[DisplayAsString]
	public string CompanyName;

	[BoxGroup("Project/PROJECT SETTINGS/Project Information", true, false, 0)]
	[DisplayAsString]
	public string BundleIdentifier;

	[BoxGroup("Project/PROJECT SETTINGS/Project Information", true, false, 0)]
	[DisplayAsString]
	[ValidateInput("ValidateAppleID", "Please enter an Apple ID in Windows/Voxel Busters/NativePlugins/Open NPSettings -> Application Settings/iOS/Store Identifier", InfoMessageType.Error)]
	public string AppleID;

	[BoxGroup("Project/PROJECT SETTINGS/Project Information", true, false, 0)]
	[DisplayAsString]
	public string ProjectVersion;
	
	[BoxGroup("Project/PROJECT SETTINGS/Project Information", true, false, 0)]
	[ValidateInput("ValidateBundleIdentifier", "Please enter a valid bundle identifier in PlayerSettings !", InfoMessageType.Error)]
	public BrandNames Brand;

	[BoxGroup("Project/PROJECT SETTINGS/Project Information", true, false, 0)]
	public ProjectCategory Category;

	private bool ValidateSignature(string signature, ref string errorMessage)
	{
		if(signature == null || signature == string.Empty) {
			errorMessage = "Please provide your user signature !";
			return false;
		}		
		if(UserSignature.Length < 35 || UserSignature.Length > 55) {
			errorMessage = "Please provide a valid user signature !";
			return false;
		}
		return true;
	}

	private bool ValidateBundleIdentifier(BrandNames brand, ref string errorMessage)
	{
		if(!IsBundleIDValid()) {
			errorMessage = "Please enter a valid bundle identifier in PlayerSettings !";
			return false;
		}
		return true;
	}

	private bool IsBundleIDValid()
	{
		bool isValid = false;

		switch(Instance.Brand) {
			case BrandNames.ObleRix:
				if(Application.identifier == string.Empty ||
				!Application.identifier.Contains(BrandNames.ObleRix.ToString().ToLower()) || 
				!Application.identifier.Contains("jalnofen")) {
					isValid = false;
				} else {
					isValid = true;
				}
				break;
			case BrandNames.QuavoTix:
				if(Application.identifier == string.Empty ||
				!Application.identifier.Contains("galvotor")) {
					isValid = false;
				} else {
					isValid = true;
				}
				break;
			case BrandNames.IxdaVo:
				if(Application.identifier == string.Empty ||
				!Application.identifier.Contains(BrandNames.IxdaVo.ToString().ToLower())) {
					isValid = false;
				} else {
					isValid = true;
				}
				break;
		}
		return isValid;
	}

	private bool ValidateAppleID(string ID, ref string errorMessage)
	{
		if(ID == string.Empty) {
			return false;
		}
		return true;
	}
	#endregion

	#region AD_META_HEIRARCHY

	[BoxGroup("Project/PROJECT SETTINGS/Project Information/Advertisement Settings", true, false, 0)]
	[LabelWidth(150)]
	public bool EnableAdvertisements;

	[BoxGroup("Project/PROJECT SETTINGS/Project Information/Advertisement Settings", true, false, 0)]
	[LabelWidth(150)]
	public bool EnableCrossPromo;
	
	[FoldoutGroup("Project/PROJECT SETTINGS/Advertisement Meta")]
	[BoxGroup("Project/PROJECT SETTINGS/Advertisement Meta/Project Icon", true, false, 0)]
	[InlineEditor(InlineEditorModes.LargePreview, InlineEditorObjectFieldModes.Boxed)]
	[ValidateInput("ValidateIcon", "Please assign an icon !", InfoMessageType.Error)]
	public Texture2D Icon;

	[BoxGroup("Project/PROJECT SETTINGS/Advertisement Meta/Interstitial Images", true, false, 0)]
	[InlineEditor(InlineEditorModes.LargePreview, InlineEditorObjectFieldModes.Boxed)]
	[ValidateInput("ValidateInterstitialAds", "Please assign an interstitial image !", InfoMessageType.Error)]
	public Texture2D[] InterstitialAds;

	private bool ValidateIcon(Texture2D icon)
	{
		if (icon == null) {
			return false;
		}
		return true;
	}

	private bool ValidateInterstitialAds(Texture2D[] interstitials, ref string errorMessage)
	{
		if(interstitials.Length != 0) {

			bool isSetup = false;
			for(int x = 0; x < interstitials.Length; x++) {				
				if(interstitials[x] == null) {
					errorMessage = "Please assign an interstitial image at index: " + x;
					isSetup = false;
					break;
				}
				for(int y = 0; y < interstitials.Length; y++) {
					if(y != x && interstitials[y] != null) {
						if(interstitials[y].name == interstitials[x].name) {
							errorMessage = "You have assigned same interstitial images at index: " + x + " and " + y;
							isSetup = false;
							break;
						}
					}
					isSetup = true;
				}
				if(!isSetup) {
					break;
				}
			}
			return isSetup;
		}
		errorMessage = "You must add at least 1 interstitial image !";
		return false;
	}

	public enum AdType
	{
		ICON,
		INTERSTITIAL
	}

	#endregion

	#region GAME_SETTINGS_SUB_CLASS

	[FoldoutGroup("Game/GAME SETTINGS")]
	[BoxGroup("Game/GAME SETTINGS/PlayableLevels", false,false,0)]
	public int PlayableLevels = 10;

	[FoldoutGroup("Game/GAME SETTINGS")]
	[BoxGroup("Game/GAME SETTINGS/LockLevels", false, false, 0)]
	public bool LockLevels = true;

	[FoldoutGroup("Game/GAME SETTINGS")]
	[BoxGroup("Game/GAME SETTINGS/TotalPlayers", false, false, 0)]
	public int TotalPlayers = 3;

	[FoldoutGroup("Game/GAME SETTINGS")]
	[BoxGroup("Game/GAME SETTINGS/LockPlayers", false, false, 0)]
	public bool LockPlayers = true;

	[VerticalGroup("Game", PaddingBottom = 5)]
	[FoldoutGroup("Game/GAME SETTINGS")]
	[BoxGroup("Game/GAME SETTINGS/Fade", false, false, 0)]
	[Range(0f,5f)]
	public float FadeDuration;

#endregion

#region ADVERTISEMENT_SETTINGS_SUB_CLASS

	[VerticalGroup("Advertisement", PaddingBottom = 5)]
	[FoldoutGroup("Advertisement/ADVERTISEMENT SETTINGS")]
	[InfoBox("EasyMonetizer is not present in the project !", InfoMessageType.Warning, visibleIfMemberName:"EMNotAvailable")]
	[TableList(ShowIndexLabels = false, DrawScrollView = false)]
	public List<advertisementSettings> AdvertisementSequence = new List<advertisementSettings>();

	bool EMNotAvailable = true;

	[Serializable]
	public class advertisementSettings
	{
		public advertisementSettings(bool enabled, Scenes scene, AdTypes adtypes, int id)
		{
			this.Use = enabled;
			this.SceneName = scene;
			this.AdType = adtypes;
			this.SequenceID = id;
		}

		[TableColumnWidth(30, true, Resizable = false)]
		public bool Use;
		[TableColumnWidth(100, true, Resizable = false)]
		public int SequenceID;
		[TableColumnWidth(120, true, Resizable = false)]
		public AdTypes AdType;
		public Scenes SceneName;
	}

#endregion

	[Serializable]
	public class GDKProjectSettingData
	{
		public string bundleId;
		public string version;

		public string platform;
		public string projectName;
		public string projectBrand;
		public string projectCategory;
		public int showAds;
		public int showCrossPromoAds;
	}

	[BoxGroup("Project/PROJECT SETTINGS/RateUs URLs", true, false, 0)]
	[ReadOnly, LabelText("Google Play")]
	public string GooglePlay_RateUs = string.Empty;

	[BoxGroup("Project/PROJECT SETTINGS/RateUs URLs", true, false, 0)]
	[ReadOnly, LabelText("Amazon Store")]
	public string Amazon_RateUs = string.Empty;

	[BoxGroup("Project/PROJECT SETTINGS/RateUs URLs", true, false, 0)]
	[ReadOnly, LabelText("Apple Store")]
	public string AppleStore_RateUs = string.Empty;

	[BoxGroup("Project/PROJECT SETTINGS/MoreFun URLs", true, false, 0)]
	[ReadOnly]
	public string GooglePlay = "Link not fetched from server yet.";

	[BoxGroup("Project/PROJECT SETTINGS/MoreFun URLs", true, false, 0)]
	[ReadOnly]
	public string AmazonStore = "Link not fetched from server yet.";

	[BoxGroup("Project/PROJECT SETTINGS/MoreFun URLs", true, false, 0)]
	[ReadOnly]
	public string AppleStore = "Link not fetched from server yet.";

	[BoxGroup("Project/PROJECT SETTINGS/Social URLs", true, false, 0)]
	[ReadOnly]
	public string FacebookPage = "Link not fetched from server yet.";

	private bool ProjectSynced = false;
	private bool CanCreateProject;
	private bool CanUploadIcon;
	private bool CanUploadInterstitial;

	private CrossPromoAdData IconData;
	private CrossPromoAdData[] InterstitialData;

	[Serializable]
	public class MoreFunURL
	{
		public string amazonMoreFun;
		public string googleMoreFun;
		public string iOSMoreFun;
		public string fbLikeUs;
	}

	[Serializable]
	public class CrossPromoAdData
	{
		public Texture2D image;

		[HeaderAttribute("Use for iOS only")]
		public string iosRateUsLink;
	}

	[Serializable]
	public class CrossPromoAdId
	{
		public string adId;
	}

	private void CheckEMDirectory()
	{
		string FindPath = "Assets/BrireLio/EasyMonetizer";
		if(System.IO.Directory.Exists(FindPath)){
			EMNotAvailable = false;
		} else {
			EMNotAvailable = true;
		}
	}

	#region URLs
	private string ProjectDataURL = string.Empty;
	private string AdImageURL = string.Empty;
	private string CrossPromoIDSyncURL = string.Empty;
	private string CrossPromoIDFetchURL = string.Empty;
	private string SceneAdStatusURL = string.Empty;

#endregion

	private string adInterstitialName = "AdInterstitial";

	#region STATIC_INSTANCE
	
	const string GDKSettingsAssetName = "GDKSettings";
	const string GDKSettingsPath = "Resources/BrireLio/GameDevKit";
	const string GDKSettingsAssetExtension = ".asset";
	private static GDKSettings instance;
	
	private static GDKSettings Instance
	{
		get {
			if(instance == null) {
				instance = Resources.Load("BrireLio/GameDevKit/" + GDKSettingsAssetName) as GDKSettings;
				if(instance == null) {
					instance = CreateInstance<GDKSettings>();
				}
			}
			return instance;
		}
	}
	#endregion

	void OnEnable()
	{
		CheckEMDirectory();
	}

	#region STATIC_FUNCTIONS

	#region GET_STATIC_METHODS

	public static string GetCurrentPlatform()
	{
#if UNITY_ANDROID || UNITY_EDITOR
		return "Android";
#else
		return "iOS";
#endif
	}

	public static string GetRateUsURL()
	{
#if UNITY_ANDROID
        if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
        {
            return Instance.Amazon_RateUs;
        }
        
		return Instance.GooglePlay_RateUs;
#else
		return Instance.AppleStore_RateUs;
#endif

    }

	public static bool IsAmazonDevice()
	{
        if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
        {
           return true;
        }

        return false;
    }

	public static string GetMoreFunURL()
	{
#if UNITY_ANDROID
        if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
        {
            return Instance.AmazonStore;
        }
        
		return Instance.GooglePlay;
#else
		return Instance.AppleStore;
#endif

    }

	public static string GetFacebookURL()
	{
		return Instance.FacebookPage;
	}

	public static string GetUserSignature()
	{
		return Instance.UserSignature;
	}

	public static string GetProjectBrand()
	{
		return Instance.Brand.ToString();
	}

	public static int GetTotalPlayers()
	{
		return Instance.TotalPlayers;
	}

	public static void SetTotalPlayers(int count)
	{
		Instance.TotalPlayers = count;
	}

	public static int GetPlayableLevels()
	{
		return Instance.PlayableLevels;
	}

	public static float GetFadeDuration()
	{
		return Instance.FadeDuration;
	}

	public static bool GetLevelLockStatus()
	{
		return Instance.LockLevels;
	}

	public static bool GetPlayerLockStatus()
	{
		return Instance.LockPlayers;
	}

	public static void SetAdvertisementsEnabled(bool state)
	{
		Instance.EnableAdvertisements = state;
	}

	public static void SetCrossPromoEnabled(bool state)
	{
		Instance.EnableCrossPromo = state;
	}

	public static bool IsAdvertisementsEnabled()
	{
		return Instance.EnableAdvertisements;
	}

	public static bool IsCrossPromoEnabled()
	{
		return Instance.EnableCrossPromo;
	}

	public enum BrandNames
	{
		ObleRix,
		QuavoTix,
		IxdaVo
	}

	public enum ProjectCategory
	{
		Action,
		Adventure,
		Arcade,
		Board,
		Card,
		Casino,
		Casual,
		Education,
		Music,
		Puzzle,
		Racing,
		RolePlaying,
		Simulation,
		Sports,
		Strategy,
		Trivia,
		Word
	}
	#endregion
	#region ADVERTISEMENT_DATA
	public static int GetCurrentSceneSequenceID(Scenes Scene)
	{
		int ad = 0; 
		for(int i=0; i < Instance.AdvertisementSequence.Count; i++){
			if(Instance.AdvertisementSequence[i].SceneName.Equals(Scene)){
				ad = Instance.AdvertisementSequence[i].SequenceID;
			}
		}
		return ad;
	}

	public static AdTypes GetCurrentSceneAdType(Scenes Scene)
	{
		AdTypes ad = AdTypes.NetworkAd;
		for(int i=0; i < Instance.AdvertisementSequence.Count; i++){
			if(Instance.AdvertisementSequence[i].SceneName.Equals(Scene)){
				ad = Instance.AdvertisementSequence[i].AdType;
			}
		}
		return ad;
	}

	public static bool GetCurrentSceneAdStatus(Scenes Scene)
	{
		bool ad = true; 
		for(int i=0; i < Instance.AdvertisementSequence.Count; i++){
			if(Instance.AdvertisementSequence[i].SceneName.Equals(Scene)){
				ad = Instance.AdvertisementSequence[i].Use;
			}
		}
		return ad;
	}

	public static void SetAdvertisementSequence(string sceneName, bool useIt, AdTypes adType)
	{
		for(int i=0; i < Instance.AdvertisementSequence.Count; i++){
			if(Instance.AdvertisementSequence[i].SceneName.ToString().CompareTo(sceneName)==0){
				Instance.AdvertisementSequence[i].Use = useIt;
				Instance.AdvertisementSequence[i].AdType = adType;
			}
		}
	}


#endregion

#endregion // STATIC_METHODS
	}
