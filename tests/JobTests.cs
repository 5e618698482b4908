using System.IO;
using BrireLio.EasyMonetizer;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>One short test for each job the player reaches from the start.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void SplashLoadsSavePadsPlayersAndFadesIntoMainMenu()
	{
		SampleScenes.Boot();
		Engine.Run(1);
		Assert.Equal("SplashScreen", Scene);
		Assert.Equal(new[] { true, false, false, false }, Saved().isPlayerUnlocked);
		Assert.Contains("plays GameSplash", Printed());
		Engine.Run(2);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void MainMenuKeepsOneBackgroundAndShowsAdsFromTheSecondVisit()
	{
		StartGame();
		Assert.True(Active("Background1") ^ Active("Background2"));
		Assert.True(Active("Particles1") ^ Active("Particles2"));
		string first = Printed();
		Assert.DoesNotContain("[Ads]", first);
		Assert.Contains("MenusMusic (loop)", first);
		Type("PlayLevelsMode");
		Assert.True(Active("Background1") ^ Active("Background2"));
		Type("BackButton");
		Assert.Equal("MainMenu", Scene);
		Assert.Single(Engine.Roots, root => root.name == "BGCanvas");
		Assert.Single(Engine.Roots, root => root.tag == "Particle");
		string second = Printed();
		Assert.Contains("[Ads] network interstitial, sequence 1", second);
		Assert.Contains("[Ads] banner 0 shown", second);
	}

	[Fact]
	public void MainMenuButtonsOpenLevelsSurvivalAndPlayers()
	{
		StartGame();
		Type("PlayLevelsMode");
		Assert.Equal("LevelSelection", Scene);
		Type("BackButton");
		Type("PlaySurvivalMode");
		Assert.Equal("GamePlay", Scene);
		Assert.Equal(GameMode.SurvivalMode, GameManager.Instance.CurrentGameMode);
		GameManager.Instance.GameLoose();
		Type("Continue");
		Assert.Equal("MainMenu", Scene);
		Type("LoadPlayerSelection");
		Assert.Equal("PlayerSelection", Scene);
	}

	[Fact]
	public void ShareShowsTheSheetThenThanks()
	{
		StartGame();
		Printed();
		Type("ShareGame");
		string printed = Printed();
		Assert.Contains("[Share] Sample Game - Google Play Store | Can you beat my score? | https://play.google.com/store/apps/details?id=com.ixdavo.samplegame", printed);
		Assert.Contains("[Alert] Share Successfull: Thank you for sharing our game.", printed);
	}

	[Fact]
	public void SettingsAndExitPanelsOpenCloseAndQuit()
	{
		StartGame();
		Type("OpenSettingsScreen");
		Assert.True(Active("SettingsScreen"));
		Type("CloseSettingsScreen");
		Assert.False(Active("SettingsScreen"));
		Type("key Escape");
		Assert.True(Active("ExitScreen"));
		Type("CloseExitScreen");
		Assert.False(Active("ExitScreen"));
		Type("ExitGame");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void PrivacyMoreGamesRateAndLikeUs()
	{
		StartGame();
		Printed();
		Type("PrivacyDialogue");
		Type("OpenMoreGames");
		Type("RateGame");
		Type("LikeUs");
		string printed = Printed();
		Assert.Contains("[Ads] consent dialogue shown", printed);
		Assert.Contains("open URL https://play.google.com/store/apps/developer?id=IxdaVo", printed);
		Assert.Contains("[RateMyApp] asks for a review", printed);
		Assert.Contains("open URL https://www.facebook.com/IxdaVo", printed);
	}

	[Fact]
	public void RemoveAdsFailsUnpaidAndRemovesThemPaid()
	{
		StartGame();
		Type("RemoveAds");
		Assert.Contains("[Alert] Purchase Failed", Printed());
		Assert.False(Saved().RemoveAds);
		Type("RestorePurchases");
		Assert.Contains("[Alert] Restored Failed", Printed());
		NPBinding.Billing = new PaidBilling();
		Type("RemoveAds");
		string printed = Printed();
		Assert.Contains("[Ads] banner hidden", printed);
		Assert.Contains("[Alert] Item Purchased: Ads have been removed.", printed);
		Assert.True(Saved().RemoveAds);
	}

	[Fact]
	public void ResetGameDeletesTheSaveAndVibrationIsSaved()
	{
		StartGame();
		Type("SetVibration false");
		Assert.False(Saved().Vibrate);
		Type("SetVibration true");
		Assert.Contains("[Device] vibrate", Printed());
		SaveData.Instance.Coins = 7;
		GDK_SaveLoad.SaveProgress();
		Type("ResetGame");
		Assert.Equal(0, SaveData.Instance.Coins);
		Assert.Empty(Directory.GetFiles(Application.persistentDataPath));
	}

	[Fact]
	public void StoreOpensClosesAndCreditsAPaidCoinPack()
	{
		StartGame();
		Type("openstore");
		Assert.True(Active("StorePanel"));
		Type("BuyCoinPack 0");
		Assert.Contains("[Alert] Purchase Failed", Printed());
		NPBinding.Billing = new PaidBilling();
		Type("BuyCoinPack 0");
		Assert.Equal(100, Saved().Coins);
		Assert.Equal("100", Active("StoreCoins").GetComponent<Text>().text);
		Assert.Contains("plays CurrencyItemPurchase", Printed());
		Type("CloseStore");
		Assert.False(Active("StorePanel"));
	}

	[Fact]
	public void LevelSelectionShowsLocksAndPicksALevel()
	{
		StartGame();
		SaveData.Instance.Level = 2;
		Type("PlayLevelsMode");
		Assert.Equal(2, GameManager.Instance.CurrentLevel);
		Assert.Equal("Highlight", Active("2").transform.GetChild(1).name);
		Assert.False(Active("3").GetComponent<Button>().interactable);
		Type("1");
		Assert.Equal(1, GameManager.Instance.CurrentLevel);
		Assert.Equal("Level 1: reach the goal.", Active("InfoText").GetComponent<Text>().text);
		Type("NextButton");
		Assert.Equal("PlayerSelection", Scene);
	}

	[Fact]
	public void PlayerSelectionBuysWithFreeCoinsThenPlays()
	{
		StartGame();
		Type("PlayLevelsMode");
		Type("NextButton");
		Assert.Equal("5", Active("Player3").GetComponentInChildren<Text>().text);
		Type("Player3");
		Assert.Contains("[Alert] Purchase Failed:  You need 5 coins to buy this item.", Printed());
		for (int i = 0; i < 5; i++)
		{
			Host.Press("FreeCoins");
		}
		Type("Buy3");
		Assert.True(Saved().isPlayerUnlocked[2]);
		Assert.Equal(0, SaveData.Instance.Coins);
		Assert.Equal(3, GameManager.Instance.CurrentPlayer);
		Host.Press("PlayLevel");
		Engine.Run(1.5f);
		Assert.Equal("LoadingScreen", Scene);
		Engine.Run(10);
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void LoadingScreenShowsNativeAdsFillsAndCrossFadesIntoGamePlay()
	{
		StartGame();
		GameManager.Instance.NextSceneToLoad = Scenes.GamePlay;
		Fader.Instance.LoadLevel("LoadingScreen");
		Engine.Run(1);
		Assert.True(Active("RavenNativeAd"));
		Assert.Contains("[Ads] network native ad, sequence 4", Printed());
		Engine.Run(10);
		Assert.Equal("GamePlay", Scene);
		Assert.False(Active("RavenNativeAd"));
		Assert.Contains("plays GamePlayMusic (loop)", Printed());
	}

	[Fact]
	public void TutorialCompletesTheLevelAndContinueReturns()
	{
		StartGame();
		Type("PlayLevelsMode");
		Type("NextButton");
		Type("NextButton");
		Type("wait 5");
		Assert.True(Active("Instruction1"));
		Type("GotIt");
		Assert.True(Active("Instruction2"));
		Type("GotIt");
		Assert.True(Active("LevelCompletePanel"));
		Assert.Equal(2, Saved().Level);
		Type("Continue");
		Assert.Equal("PlayerSelection", Scene);
	}

	[Fact]
	public void AdsManagerShowsTheSceneAdAndBanner()
	{
		StartGame();
		Printed();
		AdsManager.ShowAds(4, true, AdTypes.NetworkAd, Scenes.GamePlay);
		AdsManager.ShowBanner(0);
		string printed = Printed();
		Assert.Contains("[Ads] network interstitial, sequence 4", printed);
		Assert.Contains("[Ads] banner 0 shown", printed);
	}

	[Fact]
	public void HouseInterstitialShowsDismissesAndOpensItsStore()
	{
		StartGame();
		Assert.True(EasyMonetizer.Instance.ShowRavenInterstitialAd());
		Assert.True(AudioListener.pause);
		Engine.Run(3.1f);
		Type("OpenStoreLink");
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.puzzleisland", Printed());
		Type("DismissAd");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("trigger DismissAd", Printed());
		Type("DestroyAd");
		Assert.False(Active("RavenInterstitialAd"));
	}

	[Fact]
	public void EffectDestroysItselfAndCanvasFindsTheCamera()
	{
		StartGame();
		Type("PlaySurvivalMode");
		Assert.Equal(Camera.main, Active("Canvas").GetComponent<Canvas>().worldCamera);
		Engine.Run(10);
		Assert.False(Active("Effect"));
	}

	[Fact]
	public void JsonHelperWrapsAndUnwrapsAnArray()
	{
		string json = JsonHelper.ToJson(new[] { new AdLink { link = "l", storeLink = "s", adType = "Icon", advertisedAppName = "n" } });
		Assert.Equal("{\"AdsData\":[{\"link\":\"l\",\"storeLink\":\"s\",\"adType\":\"Icon\",\"advertisedAppName\":\"n\"}]}", json);
		Assert.Equal("s", JsonHelper.FromJson<AdLink>(json)[0].storeLink);
	}

	[Fact]
	public void SettingsAnswerPerSceneFromTheAsset()
	{
		Assert.Equal(AdTypes.Both, GDKSettings.GetCurrentSceneAdType(Scenes.MainMenu));
		Assert.Equal(3, GDKSettings.GetCurrentSceneSequenceID(Scenes.PlayerSelection));
		Assert.False(GDKSettings.GetCurrentSceneAdStatus(Scenes.GamePlay));
		GDKSettings.SetAdvertisementSequence("GamePlay", true, AdTypes.CrossPromo);
		Assert.Equal(AdTypes.CrossPromo, GDKSettings.GetCurrentSceneAdType(Scenes.GamePlay));
		Assert.Equal("Android", GDKSettings.GetCurrentPlatform());
		Assert.Equal(0.5f, GDKSettings.GetFadeDuration());
	}
}
