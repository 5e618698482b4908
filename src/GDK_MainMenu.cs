/*
 * Runs the main menu. Awake picks one random background and one random particle object, keeps them
 * alive across scene loads, and destroys the copies kept by an earlier visit. It then sets up the
 * game and ads, skipping the ad and banner on first launch. The public methods are button handlers
 * for level or survival play, sharing, rating, the settings and exit panels, purchases, progress
 * reset and vibration. The two play handlers share the StartLoadNextScene flag, so only the first
 * press loads a scene. LoadNextScene picks the target scene from the game mode and goes through
 * the loading screen when that is enabled.
 */
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;
using Sirenix.OdinInspector;
using UnityEngine;

public class GDK_MainMenu : MonoBehaviour
{
    [VerticalGroup("MainMenu", PaddingTop = 5, PaddingBottom = 5)]
    [BoxGroup("MainMenu/Scene Settings")] [SerializeField] private Scenes NextScene;
    [BoxGroup("MainMenu/Scene Settings")] [SerializeField] private bool EnableLoadingScreen;
    [BoxGroup("MainMenu/Scene Settings")] [SerializeField] private bool EnableSurvivalMode;
    /// <summary>
    /// Used only when CurrentGameMode is SurvivalMode. The inspector shows it only when
    /// EnableSurvivalMode is set.
    /// </summary>
    [BoxGroup("MainMenu/Scene Settings")] [ShowIf("EnableSurvivalMode" , true)] [SerializeField] private Scenes SurvivalModeScene;

    [BoxGroup("MainMenu/Share Settings")] [MultiLineProperty(3)] [SerializeField] private string ShareMessage;

    [FoldoutGroup("UI References")] [SerializeField] private GameObject SettingsScreen;
    [FoldoutGroup("UI References")] [SerializeField] private GameObject ExitScreen;

    private bool EnableAd;
    private float FadeDuration = 0.5f;
    private int SequenceID;
    private bool StartLoadNextScene = false;
    private AdTypes AdType;
    private Scenes CurrentScene;
		
	private GDK_StoreManager storeReference;
	public GameObject[] SelectBG;
	public GameObject[] SelectPS;
	public GameObject BGCanvas;
	/// <summary>
	/// These fields are static so that objects kept by one menu instance can be found and destroyed
	/// when the menu scene loads again.
	/// </summary>
	private static GameObject KeptBGCanvas;
	private static GameObject KeptPS;

    void Awake()
    {
		// Destroying the previous copies first stops backgrounds and particle objects from piling
		// up on each return to the menu.
		Destroy (KeptBGCanvas);
		Destroy (KeptPS);
		// With int bounds, Random.Range excludes the maximum, so the index falls in 0 to Length -
		// 1; for three backgrounds, that is 0 to 2.
		int SelectedBG = Random.Range (0, SelectBG.Length);

		for (int i = 0; i < SelectBG.Length; i++)
		{
			if (i == SelectedBG)
			{
				SelectBG[i].SetActive (true);
				// The whole BGCanvas is kept, not only the chosen child, so the selected
				// background stays visible through later scenes.
				DontDestroyOnLoad (BGCanvas);
				KeptBGCanvas = BGCanvas;
			}
			else
			{
				SelectBG[i].SetActive (false);
			}
		}

		int SelectedPS = Random.Range (0, SelectPS.Length);

		for (int i = 0; i < SelectPS.Length; i++)
		{
			if (i == SelectedPS)
			{
				SelectPS[i].SetActive (true);
				DontDestroyOnLoad (SelectPS[i]);
				KeptPS = SelectPS[i];
			}
			else
			{
				// Unchosen particle objects are destroyed rather than hidden, unlike the unchosen
				// backgrounds.
				Destroy (SelectPS[i].gameObject);
			}
		}
		
		GameManager.Instance.InitializeGame();
        InitializeAds();
    }

    void Start()
    {
        InitializeScene();

        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }

		AdsManager.SceneLoadEvent (CurrentScene.ToString ());
	}

    void Update()
    {
        // On Android, the back button arrives as KeyCode.Escape.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            OpenExitScreen();
        }
    }

    void InitializeAds()
    {
        CurrentScene = Scenes.MainMenu;

        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);

		if (GDKSettings.IsAdvertisementsEnabled () && EnableAd) {
		}

		// The first launch clears the flag and shows no ad. Later visits to the menu show the
		// scene ad and a banner.
		if (GameManager.Instance.FirstLaunch)
		{
			GameManager.Instance.FirstLaunch = false;
		} 
		else 
		{
			AdsManager.ShowAds(SequenceID, EnableAd, AdType, CurrentScene);
			AdsManager.ShowBanner(0);
		}
    }

    void InitializeScene()
    {
		// Copies the saved player choice into GameManager when the menu opens.
		GameManager.Instance.CurrentPlayer = SaveData.Instance.CurrentPlayer;

        FadeDuration = GDKSettings.GetFadeDuration();
        SettingsScreen.SetActive(false);
        ExitScreen.SetActive(false);
    }

    public void PlayLevelsMode()
    {
        if (!StartLoadNextScene)
        {
            ButtonPressed();
            StartLoadNextScene = true;

            GameManager.Instance.SessionStartScene = CurrentScene;

            GameManager.Instance.CurrentGameMode = GameMode.LevelMode;

            LoadNextScene();
        }
    }

    public void PlaySurvivalMode()
    {
        if (!StartLoadNextScene)
        {
            ButtonPressed();
            StartLoadNextScene = true;

            GameManager.Instance.SessionStartScene = CurrentScene;

            GameManager.Instance.CurrentGameMode = GameMode.SurvivalMode;

            LoadNextScene();
        }
    }

    public void ShareGame()
    {
        string StoreType = string.Empty;
        if (GDKSettings.IsAmazonDevice())
        {
            StoreType = "Amazon AppStore";
        }

        else
        {
            StoreType = "Google Play Store";
        }

        ShareSheet ShareContent = new ShareSheet();

        // The share text is the product name, then the store name, then ShareMessage on a new
        // line. The URL is the rate-us link.
        ShareContent.Text = Application.productName + " - " + StoreType + "\n" + ShareMessage;
		ShareContent.URL = GDKSettings.GetRateUsURL ();

		NPBinding.UI.SetPopoverPointAtLastTouchPosition();

		NPBinding.Sharing.ShowView(ShareContent, FinishedSharing);
    }

	void FinishedSharing (eShareResult _result)
	{
		// Any result other than CANCELLED shows the thank-you alert.
		if (!_result.Equals (eShareResult.CANCELLED)) 
		{
			NPBinding.UI.ShowAlertDialogWithSingleButton ("Share Successfull", "Thank you for sharing our game.", "Ok", null);
		}
	}

    public void OpenSettingsScreen()
    {
        ButtonPressed();
        SettingsScreen.SetActive(true);
    }

    public void CloseSettingsScreen()
    {
        ButtonPressed();
        SettingsScreen.SetActive(false);
    }

    public void OpenExitScreen()
    {
        ButtonPressed();
        ExitScreen.SetActive(true);
    }

    public void CloseExitScreen()
    {
        ButtonPressed();
        ExitScreen.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
    
    public void PrivacyDialogue()
    {
        BrireLio.EasyMonetizer.EasyMonetizer.Instance.ShowConsentDialogue();
    }

    public void OpenMoreGames()
    {
		ButtonPressed();
		Application.OpenURL(GDKSettings.GetMoreFunURL());
    }

    public void RateGame()
    {
		// Non-Amazon devices get the native review prompt. Amazon devices open the rate URL
		// instead.
		if (!GDKSettings.IsAmazonDevice()) 
		{
			NPBinding.Utility.RateMyApp.AskForReviewNow();
		}

		else
		{
			Application.OpenURL (GDKSettings.GetRateUsURL ());
		}
    }

    public void LikeUs()
    {
        Application.OpenURL(GDKSettings.GetFacebookURL());
    }

    public void RemoveAds()
    {
        ButtonPressed();
		GDK_InAppController.Instance.BuyInAppProduct(0);
    }

    public void RestorePurchases()
    {
        ButtonPressed();
        GDK_InAppController.Instance.RestorePurchases();
    }

    public void ResetGame()
    {
        // Drops the in-memory save, deletes stored progress, then creates a fresh SaveData before
        // loading, so the load starts from a new object.
        SaveData.Instance = null;
        GDK_SaveLoad.DeleteProgress();
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
    }

    void ButtonPressed()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    void LoadNextScene()
    {
        Scenes LoadScene = NextScene;

        // LoadScene starts as NextScene, so any mode other than these two cases loads NextScene.
        switch (GameManager.Instance.CurrentGameMode)
        {
            case GameMode.LevelMode:
                LoadScene = NextScene;
                break;

            case GameMode.SurvivalMode:
                LoadScene = SurvivalModeScene;
                break;
        }

        if (EnableLoadingScreen)
        {
            // The loading screen reads NextSceneToLoad to know which scene to load asynchronously.
            GameManager.Instance.NextSceneToLoad = LoadScene;

            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut (FadeDuration);
        }

        else
        {
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(LoadScene.ToString()).FadeOut(FadeDuration);
        }
    }

    /// <summary>
    /// Unlike the play handlers, this does not check or set StartLoadNextScene.
    /// </summary>
    public void LoadPlayerSelection()
    {
        Scenes LoadScene = Scenes.PlayerSelection;

        if (EnableLoadingScreen)
        {
            GameManager.Instance.NextSceneToLoad = LoadScene;

            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
        }

        else
        {
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(LoadScene.ToString()).FadeOut(FadeDuration);
        }
    }

    public void SetVibration(bool value)
    {
        // Turning vibration on gives one vibration as feedback. The setting is then saved straight
        // away.
        if (value)
        {
            Handheld.Vibrate();
        }

        SaveData.Instance.Vibrate = value;
        GDK_SaveLoad.SaveProgress();
    }
		
	public void openstore()
	{
		ButtonPressed ();
        // The store manager is looked up on each call, then OpenStore is called with false.
        storeReference =   FindObjectOfType<GDK_StoreManager>();
		storeReference.OpenStore(false);

	}

}
