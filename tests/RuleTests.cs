/*
 * Rule tests that drive the sample game through the GameTest harness and check printed log lines,
 * active objects, scene names and the saved file. Each test starts with StartGame, changes
 * SaveData, the settings asset or the billing stub directly, then presses UI objects by name with
 * Type or calls the managers, and reads the outcome back through Printed, Active and Saved. A bare
 * Printed() call is made before the step under test to drain earlier output, so the following
 * check sees only what that step printed. The RuleTest base adds the settings asset read by
 * reflection, the walk to the player screen and a one-letter reading of which interstitial was
 * shown.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BrireLio.EasyMonetizer;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>What the rule groups share: the settings asset, the player screen and the ad just shown.</summary>
public abstract class RuleTest : GameTest
{
	/// <summary>
	/// Prefix of the store product ids; tests append a suffix such as player4 or removeads to build
	/// the full id that billing receives.
	/// </summary>
	protected const string Ids = "com.ixdavo.samplegame.";

	/// <summary>
	/// Instance is non-public and static, so it is reached by reflection; tests then write its
	/// fields directly, such as LockPlayers or PlayableLevels.
	/// </summary>
	protected static GDKSettings Settings
	{
		get { return (GDKSettings)typeof(GDKSettings).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
	}

	/// <summary>
	/// From the main menu, the levels mode button opens level selection and NextButton goes on to
	/// the player selection screen.
	/// </summary>
	protected static void ToPlayers()
	{
		Type("PlayLevelsMode");
		Type("NextButton");
	}

	/// <summary>H for a house interstitial, N for a network one, - for none.</summary>
	protected string Shown()
	{
		// Reads the log once, so callers must drain older output first or an earlier ad is
		// reported. The house text is checked first, so H wins when both strings appear.
		string printed = Printed();
		return printed.Contains("(Interstitial) shown") ? "H" : printed.Contains("network interstitial") ? "N" : "-";
	}
}

/// <summary>Which ad AdsManager.ShowAds puts up, by settings, device, ad type and counters.</summary>
public class AdRoutingTests : RuleTest
{
	[Fact]
	public void AdsOffShowNothingAndAmazonAlwaysGetsTheNetworkAd()
	{
		StartGame();
		// Drain startup output so the empty check below sees only what the two ShowAds calls
		// printed.
		Printed();
		GDKSettings.SetAdvertisementsEnabled(false);
		AdsManager.ShowAds(1, true, AdTypes.NetworkAd, Scenes.MainMenu);
		AdsManager.ShowAds(1, false, AdTypes.CrossPromo, Scenes.MainMenu);
		Assert.Equal("", Printed());
		GDKSettings.SetAdvertisementsEnabled(true);
		// With this device model, a CrossPromo request gives the network interstitial whether the
		// second argument is true or false.
		SystemInfo.deviceModel = "Amazon Fire";
		AdsManager.ShowAds(3, true, AdTypes.CrossPromo, Scenes.PlayerSelection);
		Assert.Equal("N", Shown());
		AdsManager.ShowAds(3, false, AdTypes.CrossPromo, Scenes.PlayerSelection);
		Assert.Equal("N", Shown());
	}

	[Fact]
	public void CrossPromoShowsTheHouseAdOrFallsBackToTheNetwork()
	{
		StartGame();
		Printed();
		// Sequence id 3 with the flag true puts up the first house ad and hides the banner, with
		// no network output at all.
		AdsManager.ShowAds(3, true, AdTypes.CrossPromo, Scenes.PlayerSelection);
		string printed = Printed();
		Assert.Contains("[Ads] house ad Puzzle Island (Interstitial) shown", printed);
		Assert.Contains("[Ads] banner hidden", printed);
		Assert.DoesNotContain("network", printed);
		// A server answer whose AdsData list is empty leaves no house ad to show, so the same call
		// falls back to the network interstitial.
		EasyMonetizer.ServerAnswerFile = Path.Combine(Application.persistentDataPath, "ads.json");
		File.WriteAllText(EasyMonetizer.ServerAnswerFile, "{\"AdsData\":[]}");
		AdsManager.ShowAds(3, true, AdTypes.CrossPromo, Scenes.PlayerSelection);
		Assert.Equal("N", Shown());
	}

	[Fact]
	public void BothAlternatesByTheCounterAndSavesItsWrap()
	{
		StartGame();
		// The counter is saved at 2 first, so the file afterwards reflects only what ShowAds
		// itself writes.
		SaveData.Instance.RavenAdsCounter = 2;
		GDK_SaveLoad.SaveProgress();
		Printed();
		string seen = "";
		for (int i = 0; i < 4; i++)
		{
			AdsManager.ShowAds(1, true, AdTypes.Both, Scenes.MainMenu);
			seen += Shown();
		}
		// Starting from counter 2 the four calls alternate house and network. Afterwards memory
		// holds 2 but the file holds 1, so the counter is not saved on every call.
		Assert.Equal("HNHN", seen);
		Assert.Equal(2, SaveData.Instance.RavenAdsCounter);
		Assert.Equal(1, Saved().RavenAdsCounter);
	}

	[Fact]
	public void ConditionalShowsTheHouseAdOnMultiplesOfFiveAndSavesItsWrap()
	{
		StartGame();
		// Saved at 5 so the first call lands on a multiple of five.
		SaveData.Instance.RavenAdsConditionalCounter = 5;
		GDK_SaveLoad.SaveProgress();
		Printed();
		string seen = "";
		for (int i = 0; i < 3; i++)
		{
			// With the flag false, a NetworkAd request shows a house ad only when the conditional
			// counter is on a multiple of five, and otherwise nothing.
			AdsManager.ShowAds(1, false, AdTypes.NetworkAd, Scenes.MainMenu);
			seen += Shown();
		}
		// Only the first of three calls shows a house ad; memory ends at 2 and the file at 1, the
		// same lag as the Both case.
		Assert.Equal("H--", seen);
		Assert.Equal(2, SaveData.Instance.RavenAdsConditionalCounter);
		Assert.Equal(1, Saved().RavenAdsConditionalCounter);
	}

	[Fact]
	public void RemovedAdsShowNothing()
	{
		StartGame();
		SaveData.Instance.RemoveAds = true;
		// Counters are set to values that would otherwise bring up a house ad (2 for Both, 5 for
		// the conditional path), so the empty log shows RemoveAds outweighs them.
		SaveData.Instance.RavenAdsCounter = 2;
		SaveData.Instance.RavenAdsConditionalCounter = 5;
		Printed();
		foreach (AdTypes type in new[] { AdTypes.NetworkAd, AdTypes.CrossPromo, AdTypes.Both })
		{
			AdsManager.ShowAds(1, true, type, Scenes.MainMenu);
		}
		AdsManager.ShowAds(1, false, AdTypes.Both, Scenes.MainMenu);
		AdsManager.ShowBanner(0);
		AdsManager.ShowRavenNativeAd();
		Assert.Equal("", Printed());
	}

	[Fact]
	public void CrossPromoOffShowsNoHouseAds()
	{
		StartGame();
		// With cross promo off, the icon, the native ad, a CrossPromo request and a conditional
		// Both request all print nothing.
		GDKSettings.SetCrossPromoEnabled(false);
		SaveData.Instance.RavenAdsCounter = 2;
		SaveData.Instance.RavenAdsConditionalCounter = 5;
		Printed();
		AdsManager.ShowIcon();
		AdsManager.ShowRavenNativeAd();
		AdsManager.ShowAds(1, true, AdTypes.CrossPromo, Scenes.MainMenu);
		AdsManager.ShowAds(1, false, AdTypes.Both, Scenes.MainMenu);
		Assert.Equal("", Printed());
		// A Both request with the flag true still gets the network ad.
		AdsManager.ShowAds(1, true, AdTypes.Both, Scenes.MainMenu);
		Assert.Equal("N", Shown());
	}
}

/// <summary>How each purchase type unlocks an entry on the player selection screen.</summary>
public class PlayerUnlockTests : RuleTest
{
	[Fact]
	public void LevelBasedUnlocksBySavedLevelNotByTheFlag()
	{
		StartGame();
		// At saved level 2 the second entry keeps its buy button even with its unlocked flag set,
		// so the level, not the flag, decides.
		SaveData.Instance.Level = 2;
		SaveData.Instance.isPlayerUnlocked[1] = true;
		ToPlayers();
		Assert.True(Active("Buy2"));
		// Moving the highlight refreshes the screen: at level 3 the buy button goes and the
		// entry's image is enabled.
		SaveData.Instance.Level = 3;
		Type("NextPlayer");
		Assert.False(Active("Buy2"));
		Assert.True(Active("Player2").GetComponentInChildren<Image>().enabled);
	}

	[Fact]
	public void TooFewCoinsChargeNothingAndInAppUnlocksThroughItsCallback()
	{
		StartGame();
		ToPlayers();
		// Four coins against a price of five: the alert names the price, the file keeps 4 coins,
		// entry 2 stays locked and the current player stays 1.
		SaveData.Instance.Coins = 4;
		Type("Buy3");
		Assert.Contains("[Alert] Purchase Failed:  You need 5 coins", Printed());
		Assert.Equal(4, Saved().Coins);
		Assert.False(Saved().isPlayerUnlocked[2]);
		Assert.Equal(1, GameManager.Instance.CurrentPlayer);
		// The in-app entry only asks billing to buy; its button stays until a restore through a
		// stub that reports player4 as paid runs the unlock, which sets index 3.
		Type("Buy4");
		Assert.Contains("[Billing] buy " + Ids + "player4", Printed());
		Assert.True(Active("Buy4"));
		NPBinding.Billing = new PaidBilling(Ids + "player4");
		GDK_InAppController.Instance.RestorePurchases();
		Assert.True(Saved().isPlayerUnlocked[3]);
		Assert.False(Active("Buy4"));
	}

	[Fact]
	public void UnlockedPlayersAreSelectedNotBought()
	{
		StartGame();
		// With players unlocked, a tap selects the entry and raises no purchase alert.
		Settings.LockPlayers = false;
		ToPlayers();
		Type("Player3");
		Assert.DoesNotContain("Purchase Failed", Printed());
		Assert.Equal(3, GameManager.Instance.CurrentPlayer);
	}

	[Fact]
	public void ArrowsMoveTheHighlightAndBackClearsMenuObjectsAndSaves()
	{
		StartGame();
		ToPlayers();
		// The highlight is read from its parent's name.
		Type("NextPlayer");
		Assert.Equal("Player2", Active("Highlight").transform.parent.name);
		Type("PreviousPlayer");
		Assert.Equal("Player1", Active("Highlight").transform.parent.name);
		// The arrows stop at the ends instead of wrapping: Previous at Player1 then Next lands on
		// Player2, and three Nexts from Player2 then one Previous lands on Player3 of the four
		// entries.
		Type("PreviousPlayer");
		Type("NextPlayer");
		Assert.Equal("Player2", Active("Highlight").transform.parent.name);
		for (int i = 0; i < 3; i++)
		{
			Type("NextPlayer");
		}
		Type("PreviousPlayer");
		Assert.Equal("Player3", Active("Highlight").transform.parent.name);
		// Coins set just before Back reach the file, so leaving the screen saves; the Particle and
		// CC tagged objects are also destroyed.
		SaveData.Instance.Coins = 3;
		Type("BackButton");
		Assert.Equal("LevelSelection", Scene);
		Assert.Null(GameObject.FindGameObjectWithTag("Particle"));
		Assert.Null(GameObject.FindGameObjectWithTag("CC"));
		Assert.Equal(3, Saved().Coins);
		Type("NextButton");
		// In survival mode Back from the player screen returns to the main menu, not to level
		// selection.
		GameManager.Instance.CurrentGameMode = GameMode.SurvivalMode;
		Type("BackButton");
		Assert.Equal("MainMenu", Scene);
	}
}

/// <summary>Which level buttons open, by lock setting, saved level and playable levels.</summary>
public class LevelLockTests : RuleTest
{
	/// <summary>
	/// One character per level button 1 to 10: o when interactable, x when not.
	/// </summary>
	static string Levels()
	{
		return string.Concat(Enumerable.Range(1, 10).Select(i => Active(i.ToString()).GetComponent<Button>().interactable ? 'o' : 'x'));
	}

	[Fact]
	public void LockedLevelsOpenUpToTheSavedLevelCappedAtPlayable()
	{
		StartGame();
		// Saved level 3 opens three buttons and selects level 3.
		SaveData.Instance.Level = 3;
		Type("PlayLevelsMode");
		Assert.Equal("oooxxxxxxx", Levels());
		Assert.Equal(3, GameManager.Instance.CurrentLevel);
		Type("BackButton");
		// With 8 playable and saved level 12, eight buttons open and the current level is capped
		// at 8.
		Settings.PlayableLevels = 8;
		SaveData.Instance.Level = 12;
		Type("PlayLevelsMode");
		Assert.Equal("ooooooooxx", Levels());
		Assert.Equal(8, GameManager.Instance.CurrentLevel);
	}

	[Fact]
	public void LevelsOpenWithTheInfoOffAndNoInfoGiven()
	{
		StartGame();
		// The scene is re-registered so it is built as usual, then the screen's info flag is
		// turned off and its info list emptied; the result must match the default case.
		MethodInfo build = typeof(SampleScenes).GetMethod("LevelSelection", BindingFlags.NonPublic | BindingFlags.Static);
		Engine.RegisterScene("LevelSelection", () =>
		{
			build.Invoke(null, null);
			GDK_LevelSelection screen = Object.FindObjectOfType<GDK_LevelSelection>();
			Engine.Set(screen, "EnableLevelInfo", false);
			Engine.Set(screen, "LevelInfo", new string[0]);
		});
		SaveData.Instance.Level = 3;
		Type("PlayLevelsMode");
		Assert.Equal("oooxxxxxxx", Levels());
		Assert.Equal(3, GameManager.Instance.CurrentLevel);
	}

	[Fact]
	public void UnlockedLevelsOpenAllPlayableAndStartAtOne()
	{
		StartGame();
		// With levels unlocked, all 8 playable buttons open, yet the current level is 1 despite
		// saved level 3, with the highlight on button 1.
		Settings.LockLevels = false;
		Settings.PlayableLevels = 8;
		SaveData.Instance.Level = 3;
		Type("PlayLevelsMode");
		Assert.Equal("ooooooooxx", Levels());
		Assert.Equal(1, GameManager.Instance.CurrentLevel);
		Assert.Equal("1", Active("Highlight").transform.parent.name);
	}
}

/// <summary>Progress saved by GDK_SaveLoad is what the next launch starts from.</summary>
public class SaveLoadTests : RuleTest
{
	[Fact]
	public void EverySavedFieldSurvivesTheNextLaunch()
	{
		// Every field gets a non-default value, is saved, then the instance is dropped and the
		// game initialized again, so the values can only come from the file.
		SaveData.Instance = new SaveData { RemoveAds = true, MusicVolume = 0.5f, SFXVolume = 0.25f, Vibrate = false, Coins = 7, HighScore = 9, CurrentPlayer = 2, Level = 4, RavenAdsCounter = 3, RavenAdsConditionalCounter = 5, isPlayerUnlocked = { true, false, true } };
		GDK_SaveLoad.SaveProgress();
		SaveData.Instance = null;
		GameManager.Instance.InitializeGame();
		SaveData s = SaveData.Instance;
		Assert.Equal((true, false, 7, 9, 2, 4, 3, 5), (s.RemoveAds, s.Vibrate, s.Coins, s.HighScore, s.CurrentPlayer, s.Level, s.RavenAdsCounter, s.RavenAdsConditionalCounter));
		Assert.Equal(new[] { true, false, true }, s.isPlayerUnlocked);
		Assert.Equal((0.5f, 0.25f), (s.MusicVolume, s.SFXVolume));
		// The saved high score also reaches GameManager.
		Assert.Equal(9, GameManager.Instance.HighScore);
	}
}

/// <summary>Where GDK_InAppController sends a finished purchase or restore.</summary>
public class PurchaseRoutingTests : RuleTest
{
	[Fact]
	public void RestoreReplaysNonConsumablesButNeverCoinsAndSavesAwayFromThePlayers()
	{
		StartGame();
		// The stub reports three ids as paid; restore applies remove-ads and player4 but leaves
		// the coin pack unapplied.
		NPBinding.Billing = new PaidBilling(Ids + "removeads", Ids + "player4", Ids + "coins100");
		Type("RestorePurchases");
		SaveData saved = Saved();
		Assert.True(saved.RemoveAds);
		// player4 sets index 3; indices 1 and 2 stay locked.
		Assert.Equal(new[] { true, false, false, true }, saved.isPlayerUnlocked);
		Assert.Equal(0, saved.Coins);
		// Index 3 is the bundle product, the same one the next test buys, and it unlocks every
		// entry.
		GDK_InAppController.Instance.BuyInAppProduct(3);
		Assert.All(Saved().isPlayerUnlocked, Assert.True);
	}

	[Fact]
	public void BundleRemovesAdsAndUnlocksThePlayersOnScreen()
	{
		StartGame();
		ToPlayers();
		NPBinding.Billing = new PaidBilling();
		GDK_InAppController.Instance.BuyInAppProduct(3);
		Assert.True(Saved().RemoveAds);
		Assert.All(Saved().isPlayerUnlocked, Assert.True);
		// On the player screen the bundle hides the buy buttons at once, not only in the file.
		Assert.False(Active("Buy3"));
		Assert.False(Active("Buy4"));
	}

	[Fact]
	public void GetIdentifiersRebuildsTheNonConsumablesWithoutCallbacks()
	{
		StartGame();
		GDK_InAppController inApp = GDK_InAppController.Instance;
		// GetIdentifiers is private; invoking it again rebuilds the list as removeads, player4,
		// bundle with no callbacks attached, so a RemoveAds tap logs the error and saves nothing.
		typeof(GDK_InAppController).GetMethod("GetIdentifiers", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(inApp, null);
		List<GDK_InAppController.NonConsumeableItem> items = Field<List<GDK_InAppController.NonConsumeableItem>>(inApp, "NonConsumeableItems");
		Assert.Equal(new[] { Ids + "removeads", Ids + "player4", Ids + "bundle" }, items.Select(item => item.ItemIdentifier));
		NPBinding.Billing = new PaidBilling();
		Type("RemoveAds");
		Assert.Contains("Error: No callback have been defined for item " + Ids + "removeads", Printed());
		Assert.False(Saved().RemoveAds);
	}
}

/// <summary>The loading screen holds the next scene until its bar is full and the fade has run.</summary>
public class LoadingScreenTests : RuleTest
{
	[Fact]
	public void HoldsTheSceneUntilTheBarIsFullThenActivatesTheNextOne()
	{
		StartGame();
		// The loading screen loads whatever NextSceneToLoad names.
		GameManager.Instance.NextSceneToLoad = Scenes.LevelSelection;
		Fader.Instance.LoadLevel("LoadingScreen");
		Engine.Run(1);
		Image bar = Active("LoadingBar").GetComponent<Image>();
		AsyncOperation load = Field<AsyncOperation>(Object.FindObjectOfType<GDK_LoadingScreen>(), "Async");
		float last = bar.fillAmount;
		float full = -1;
		// After one second the bar is partly filled, between 1% and 80%.
		Assert.InRange(last, 0.01f, 0.8f);
		// Steps at most 500 frames while still on the loading screen. The bar must never go down
		// and activation must stay held while the fill is under 0.98; full records when that mark
		// was first reached.
		for (int i = 0; i < 500 && Scene == "LoadingScreen"; i++)
		{
			Assert.True(bar.fillAmount >= last);
			last = bar.fillAmount;
			if (last < 0.98f)
			{
				Assert.False(load.allowSceneActivation);
			}
			else if (full < 0)
			{
				full = Time.time;
			}
			Engine.Frame();
		}
		Assert.Equal("LevelSelection", Scene);
		// At least 0.7 seconds pass between a full bar and the switch, and no GamePlayMusic line
		// is printed for this target.
		Assert.True(full > 0 && Time.time - full >= 0.7f);
		Assert.DoesNotContain("GamePlayMusic", Printed());
	}
}

/// <summary>The tutorial's queue and the level's end states.</summary>
public class GamePlayRuleTests : RuleTest
{
	[Fact]
	public void InstructionsFollowQueueIdAfterTheirDelayInSlowTime()
	{
		StartGame();
		Host.Press("PlaySurvivalMode");
		// The press does not switch scenes at once, so frames are stepped until the gameplay scene
		// is active.
		while (Scene != "GamePlay")
		{
			Engine.Frame();
		}
		List<GameTutorial.Tutorial> steps = Field<List<GameTutorial.Tutorial>>(Object.FindObjectOfType<GameTutorial>(), "Instructions");
		// Swapping QueueIDs makes the second list entry show first, so order follows QueueID, not
		// list position.
		steps[0].QueueID = 2;
		steps[1].QueueID = 1;
		// Before about one second nothing is shown and time runs at 1; just after, Instruction2 is
		// up, time scale is 0.25 and its target sits under TutorialPanel.
		Engine.Run(0.9f);
		Assert.False(Active("Instruction2"));
		Assert.Equal(1, Time.timeScale);
		Engine.Run(0.2f);
		Assert.True(Active("Instruction2"));
		Assert.False(Active("Instruction1"));
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal("TutorialPanel", Active("Target2").transform.parent.name);
		// GotIt restores time scale 1, returns the target to Level and lets Instruction1 follow
		// after another delay.
		Host.Press("GotIt");
		Assert.Equal(1, Time.timeScale);
		Engine.Run(1.1f);
		Assert.True(Active("Instruction1"));
		Assert.False(Active("Instruction2"));
		Assert.Equal("Level", Active("Target2").transform.parent.name);
		Assert.Equal("TutorialPanel", Active("Target1").transform.parent.name);
	}

	[Fact]
	public void PauseResumeCompleteKeepTheHigherLevelAndLooseOnlyOnce()
	{
		StartGame();
		Type("PlaySurvivalMode");
		GameManager game = GameManager.Instance;
		game.PauseTimer();
		Assert.Equal(GameState.GamePaused, game.CurrentGameState);
		game.ResumeTimer();
		Assert.Equal(GameState.GameResumed, game.CurrentGameState);
		// Completing level 2 while 5 is saved keeps 5.
		SaveData.Instance.Level = 5;
		game.CurrentLevel = 2;
		game.ObjectiveComplete();
		Assert.True(Active("LevelCompletePanel"));
		Assert.Equal(5, SaveData.Instance.Level);
		game.GameLoose(1);
		Text reason = Active("FailReason").GetComponent<Text>();
		Assert.Equal("You crashed!", reason.text);
		Printed();
		// A second GameLoose only warns and leaves the first reason text in place.
		game.GameLoose(0);
		Assert.Contains("Warning: Game loose is being called multiple times", Printed());
		Assert.Equal("You crashed!", reason.text);
	}
}

/// <summary>The house ad views: dismiss delay, slowed time and their own store links.</summary>
public class HouseAdViewTests : RuleTest
{
	[Fact]
	public void InterstitialSlowsTimeOnlyOnceItsDismissButtonShows()
	{
		StartGame();
		AdsManager.ShowAds(3, true, AdTypes.CrossPromo, Scenes.PlayerSelection);
		// The dismiss button appears between 2.9 and 3.1 seconds; only then does time scale drop
		// to 0.00001. Dismissing restores 1 and leaves audio unpaused.
		Engine.Run(2.9f);
		Assert.False(Active("DismissAd"));
		Assert.Equal(1, Time.timeScale);
		Engine.Run(0.2f);
		Assert.True(Active("DismissAd"));
		Assert.Equal(0.00001f, Time.timeScale);
		Type("DismissAd");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void IconAndNativeOpenTheirOwnStoreAndTheIconHides()
	{
		StartGame();
		// Each view opens its own store URL, and DestroyIcon removes only the icon.
		AdsManager.ShowIcon();
		AdsManager.ShowRavenNativeAd();
		Printed();
		Type("RavenIconAd");
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.skyracer", Printed());
		Type("RavenNativeAd");
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.farmfriends", Printed());
		AdsManager.DestroyIcon();
		Assert.False(Active("RavenIconAd"));
		Assert.True(Active("RavenNativeAd"));
	}
}

/// <summary>The settings asset's inspector checks, defaults and store links.</summary>
public class SettingsRuleTests : RuleTest
{
	/// <summary>
	/// Keeps the argument array after each call; reflection copies out parameters back into it, so
	/// the message a check writes lands in args[1].
	/// </summary>
	object[] args;

	bool Valid(string check, params object[] values)
	{
		args = values;
		return (bool)typeof(GDKSettings).GetMethod(check, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Settings, args);
	}

	[Fact]
	public void SignatureAppleIdIconAndInterstitialsAreChecked()
	{
		// Signature: empty gives the provide message, 34 characters the valid message, 35 passes.
		Settings.UserSignature = "";
		Assert.False(Valid("ValidateSignature", "", null));
		Assert.Equal("Please provide your user signature !", args[1]);
		Settings.UserSignature = new string('s', 34);
		Assert.False(Valid("ValidateSignature", Settings.UserSignature, null));
		Assert.Equal("Please provide a valid user signature !", args[1]);
		Settings.UserSignature = new string('s', 35);
		Assert.True(Valid("ValidateSignature", Settings.UserSignature, null));
		Assert.False(Valid("ValidateAppleID", "", null));
		Assert.True(Valid("ValidateAppleID", "123456789", null));
		Assert.False(Valid("ValidateIcon", (Texture2D)null));
		Assert.True(Valid("ValidateIcon", new Texture2D()));
		Texture2D a = new Texture2D { name = "a" };
		// An empty list, a null at index 1 and two images with the same name each fail with their
		// own message; distinct names pass, so duplicates are judged by name.
		Assert.False(Valid("ValidateInterstitialAds", new Texture2D[0], null));
		Assert.Equal("You must add at least 1 interstitial image !", args[1]);
		Assert.False(Valid("ValidateInterstitialAds", new[] { a, null }, null));
		Assert.Equal("Please assign an interstitial image at index: 1", args[1]);
		Assert.False(Valid("ValidateInterstitialAds", new[] { a, new Texture2D { name = "a" } }, null));
		Assert.Equal("You have assigned same interstitial images at index: 0 and 1", args[1]);
		Assert.True(Valid("ValidateInterstitialAds", new[] { a, new Texture2D { name = "b" } }, null));
	}

	[Theory]
	[InlineData(GDKSettings.BrandNames.ObleRix, "com.oblerix.game", false)]
	[InlineData(GDKSettings.BrandNames.ObleRix, "com.jalnofen.game", false)]
	[InlineData(GDKSettings.BrandNames.ObleRix, "com.jalnofen.oblerix", true)]
	[InlineData(GDKSettings.BrandNames.QuavoTix, "com.ixdavo.game", false)]
	[InlineData(GDKSettings.BrandNames.QuavoTix, "com.galvotor.game", true)]
	[InlineData(GDKSettings.BrandNames.IxdaVo, "", false)]
	[InlineData(GDKSettings.BrandNames.IxdaVo, "com.ixdavo.game", true)]
	public void BundleIdentifierMustNameTheBrand(GDKSettings.BrandNames brand, string identifier, bool valid)
	{
		// The identifier is checked against the chosen brand; an empty one fails, and on success
		// the message slot stays null.
		Application.identifier = identifier;
		Settings.Brand = brand;
		Assert.Equal(valid, Valid("ValidateBundleIdentifier", brand, null));
		Assert.Equal(valid ? null : "Please enter a valid bundle identifier in PlayerSettings !", args[1]);
	}

	[Fact]
	public void SceneMissingFromTheSequenceGetsDefaults()
	{
		// With an empty sequence, any scene reports ads on, NetworkAd and sequence id 0.
		Settings.AdvertisementSequence.Clear();
		Assert.True(GDKSettings.GetCurrentSceneAdStatus(Scenes.GamePlay));
		Assert.Equal(AdTypes.NetworkAd, GDKSettings.GetCurrentSceneAdType(Scenes.MainMenu));
		Assert.Equal(0, GDKSettings.GetCurrentSceneSequenceID(Scenes.MainMenu));
	}

	[Fact]
	public void AmazonDeviceRatesSharesAndFindsMoreGamesOnAmazon()
	{
		StartGame();
		// With this device model, rate and more-games open app-store scheme URLs, share names that
		// store, and no rating prompt output appears.
		SystemInfo.deviceModel = "Amazon Fire";
		Printed();
		Type("RateGame");
		Type("OpenMoreGames");
		Type("ShareGame");
		string printed = Printed();
		Assert.Contains("open URL amzn://apps/android?p=com.ixdavo.samplegame", printed);
		Assert.Contains("open URL amzn://apps/android?showAll=1&p=com.ixdavo.samplegame", printed);
		Assert.Contains("[Share] Sample Game - Amazon AppStore", printed);
		Assert.DoesNotContain("RateMyApp", printed);
	}
}
