using System;
using System.Collections.Generic;
using System.Linq;
using BrireLio.EasyMonetizer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// The game's six scenes as their scene files would hold them, with sample values. Serialized
/// fields are set as the engine's loader sets them.
/// </summary>
public static class SampleScenes
{
	/// <summary>
	/// Does what the player and the plug-ins' settings would: product name and identifier, the
	/// product list, the scenes in the build, then the first scene.
	/// </summary>
	public static void Boot()
	{
		Application.productName = "Sample Game";
		Application.identifier = "com.ixdavo.samplegame";
		NPSettings.Billing.Products = new[]
		{
			new BillingProduct { ProductIdentifier = "com.ixdavo.samplegame.removeads" },
			new BillingProduct { ProductIdentifier = "com.ixdavo.samplegame.coins100", IsConsumable = true },
			new BillingProduct { ProductIdentifier = "com.ixdavo.samplegame.player4" },
			new BillingProduct { ProductIdentifier = "com.ixdavo.samplegame.bundle" }
		};
		Engine.RegisterScene(nameof(Scenes.SplashScreen), SplashScreen);
		Engine.RegisterScene(nameof(Scenes.MainMenu), MainMenu);
		Engine.RegisterScene(nameof(Scenes.LevelSelection), LevelSelection);
		Engine.RegisterScene(nameof(Scenes.PlayerSelection), PlayerSelection);
		Engine.RegisterScene(nameof(Scenes.LoadingScreen), LoadingScreen);
		Engine.RegisterScene(nameof(Scenes.GamePlay), GamePlay);
		SceneManager.LoadScene(nameof(Scenes.SplashScreen));
	}

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
		{
			go.transform.SetParent(parent.transform);
		}
		return go;
	}

	static Text MakeText(string name, GameObject parent, string text = "")
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button MakeButton(string name, GameObject parent, UnityAction onClick)
	{
		Button button = Make(name, parent).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static T Script<T>(GameObject go, params object[] fields) where T : Component
	{
		T script = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			Engine.Set(script, (string)fields[i], fields[i + 1]);
		}
		return script;
	}

	static void SplashScreen()
	{
		Script<GDK_SplashScreen>(Make("SplashScreen"), "NextScene", Scenes.MainMenu, "WaitTime", 2f);
		GameObject services = Make("Services");
		services.AddComponent<EasyMonetizer>();
		Script<GDK_SFXController>(services,
			"MusicSource", Make("Music", services).AddComponent<AudioSource>(),
			"SFXSource", Make("SFX", services).AddComponent<AudioSource>(),
			"Clips", Enum.GetNames(typeof(SoundType)).Select(sound => new AudioClip { name = sound }).ToArray());
	}

	static void MainMenu()
	{
		GameObject bgCanvas = Make("BGCanvas", null, "CC");
		GDK_MainMenu menu = Script<GDK_MainMenu>(Make("MainMenu"),
			"NextScene", Scenes.LevelSelection, "EnableSurvivalMode", true, "SurvivalModeScene", Scenes.GamePlay,
			"ShareMessage", "Can you beat my score?",
			"SettingsScreen", Make("SettingsScreen"), "ExitScreen", Make("ExitScreen"));
		menu.BGCanvas = bgCanvas;
		menu.SelectBG = new[] { Make("Background1", bgCanvas), Make("Background2", bgCanvas) };
		menu.SelectPS = new[] { Make("Particles1", null, "Particle"), Make("Particles2", null, "Particle") };

		BillingProduct[] products = NPSettings.Billing.Products;
		GDK_InAppController inApp = Make("InAppController").AddComponent<GDK_InAppController>();
		GDK_InAppController.NonConsumeableItem removeAds = new GDK_InAppController.NonConsumeableItem(products[0].ProductIdentifier);
		removeAds.NonConsumeableItemPurchaseCallback = new UnityEvent();
		removeAds.NonConsumeableItemPurchaseCallback.AddListener(inApp.AdsRemoved);
		removeAds.NonConsumeableItemPurchaseCallback.AddListener(() => inApp.PurchaseAlertMessage("Ads have been removed."));
		GDK_InAppController.NonConsumeableItem player = new GDK_InAppController.NonConsumeableItem(products[2].ProductIdentifier);
		player.NonConsumeableItemPurchaseCallback = new UnityEvent();
		player.NonConsumeableItemPurchaseCallback.AddListener(() => inApp.PlayerUnlocked(3));
		GDK_InAppController.NonConsumeableItem bundle = new GDK_InAppController.NonConsumeableItem(products[3].ProductIdentifier);
		bundle.NonConsumeableItemPurchaseCallback = new UnityEvent();
		bundle.NonConsumeableItemPurchaseCallback.AddListener(inApp.UnlockBundle);
		Engine.Set(inApp, "NonConsumeableItems", new List<GDK_InAppController.NonConsumeableItem> { removeAds, player, bundle });

		GameObject store = Make("Store");
		GameObject storePanel = Make("StorePanel", store);
		Script<GDK_StoreManager>(store,
			"CoinPacks", new[] { new GDK_StoreManager.CoinPack { ProductIndex = 1, Coins = 100 } },
			"StorePanel", storePanel, "CoinsAmount", MakeText("StoreCoins", storePanel));
	}

	static void LevelSelection()
	{
		GameObject root = Make("LevelSelection");
		GameObject levels = Make("LevelsPanel", root);
		for (int i = 1; i <= 10; i++)
		{
			MakeText("Label", Make("Level" + i, levels).AddComponent<Button>().gameObject, i.ToString());
		}
		GameObject infoPanel = Make("InfoPanel", root);
		Script<GDK_LevelSelection>(root,
			"PreviousScene", Scenes.MainMenu, "NextScene", Scenes.PlayerSelection, "EnableLevelInfo", true,
			"LevelsPanel", levels, "HighlightState", Make("Highlight", root),
			"InfoPanel", infoPanel, "InfoText", MakeText("InfoText", infoPanel),
			"LevelInfo", Enumerable.Range(1, 10).Select(level => "Level " + level + ": reach the goal.").ToArray());
	}

	static void PlayerSelection()
	{
		GameObject root = Make("PlayerSelection");
		GDK_PlayerSelection selection = root.AddComponent<GDK_PlayerSelection>();
		GDK_PlayerSelection.PlayerAttributes[] players = new GDK_PlayerSelection.PlayerAttributes[4];
		for (int i = 0; i < players.Length; i++)
		{
			int index = i;
			Button playerObject = MakeButton("Player" + (i + 1), root, () => selection.SelectThis(index));
			players[i] = new GDK_PlayerSelection.PlayerAttributes
			{
				PlayerName = "Player " + (i + 1),
				PlayerObject = playerObject,
				PlayerSprite = Make("Sprite", playerObject.gameObject).AddComponent<Image>(),
				PurchaseButton = MakeButton("Buy" + (i + 1), playerObject.gameObject, () => selection.PurchasePlayer(index)).gameObject
			};
			MakeText("Label", playerObject.gameObject, players[i].PlayerName);
		}
		players[1].PurchaseType = ItemPurchaseTypes.LevelBased;
		players[1].LevelRequired = 3;
		players[2].PurchaseType = ItemPurchaseTypes.VirtualItem;
		players[2].VirtualItemPrice = 5;
		players[3].PurchaseType = ItemPurchaseTypes.CurrencyItem;
		players[3].CurrencyItemPrice = 0.99f;
		players[3].CurrencyItemIndex = 2;
		Engine.Set(selection, "Players", players);
		Engine.Set(selection, "SelectionUI", new GDK_PlayerSelection.Selection_UI
		{
			PlayerName = MakeText("PlayerName", root),
			CoinsAmount = MakeText("Coins", root),
			PurchaseAmount = MakeText("Price", root),
			AtrributeFillBars = new Image[0],
			PlayLevel = MakeButton("PlayLevel", root, selection.NextButton),
			NextPlayer = MakeButton("NextPlayer", root, selection.SelectNext),
			PreviousPlayer = MakeButton("PreviousPlayer", root, selection.SelectPrevious)
		});
		Engine.Set(selection, "PreviousScene", Scenes.LevelSelection);
		Engine.Set(selection, "NextScene", Scenes.GamePlay);
		Engine.Set(selection, "EnableLoadingScreen", true);
		selection.Freecoins = MakeButton("FreeCoins", root, selection.ShowRewardedVideo).gameObject;
		selection.HighlightState = Make("Highlight", root);
	}

	static void LoadingScreen()
	{
		GameObject root = Make("LoadingScreen");
		Script<GDK_LoadingScreen>(root, "DelayTime", 0.5f, "LoadingBar", Make("LoadingBar", root).AddComponent<Image>());
	}

	static void GamePlay()
	{
		Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<getcamera>().canvas = canvas.AddComponent<Canvas>();

		GDK_GameController controller = Make("GameController", null, "GameController").AddComponent<GDK_GameController>();
		GameObject complete = Make("LevelCompletePanel", canvas);
		MakeButton("Continue", complete, controller.ContinueButton);
		GameObject failed = Make("LevelFailedPanel", canvas);
		MakeButton("Continue", failed, controller.ContinueButton);
		Engine.Set(controller, "Objectives", 1);
		Engine.Set(controller, "FailReasons", new[] { "Time is up!", "You crashed!" });
		Engine.Set(controller, "LevelCompletePanel", complete);
		Engine.Set(controller, "LevelFailedPanel", failed);
		Engine.Set(controller, "FailReasonText", MakeText("FailReason", failed));

		GameObject level = Make("Level");
		List<GameTutorial.Tutorial> instructions = new List<GameTutorial.Tutorial>();
		string[] texts = { "Tap to jump.", "Swipe to turn." };
		for (int i = 0; i < texts.Length; i++)
		{
			GameObject instruction = Make("Instruction" + (i + 1), canvas);
			MakeText("Text", instruction, texts[i]);
			Make("GotIt", instruction).AddComponent<Button>();
			instructions.Add(new GameTutorial.Tutorial { QueueID = i + 1, Instruction = instruction, TargetObject = Make("Target" + (i + 1), level).transform });
		}
		Script<GameTutorial>(Make("Tutorial"), "InstructionDelay", 1f, "TimeScale", 0.25f,
			"TutorialPanel", Make("TutorialPanel", canvas), "Instructions", instructions);

		GameObject effect = Make("Effect");
		effect.AddComponent<CFX_AutoDestructShuriken>().timeToDestroy = 0.5f;
		effect.GetComponent<ParticleSystem>().duration = 2;
	}
}
