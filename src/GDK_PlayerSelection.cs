/*
 * Drives the player selection screen: it shows each configured player as locked or unlocked, sells
 * locked players for coins or through the in-app controller, and loads the previous or next scene.
 * Awake initializes the game and takes the starting selection from GameManager.CurrentPlayer,
 * which is one-based, while currentPlayer is a zero-based index into Players. Start reads the
 * settings, grows the saved unlock list to match Players, and then GetPlayerInfo repaints every
 * entry and moves the HighlightState object under the selected button. Purchases, selections and
 * in-app callbacks end by calling GetPlayerInfo again, and a completed rewarded video adds one
 * coin.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using System;
using BrireLio.EasyMonetizer;
using Sirenix.OdinInspector;

public class GDK_PlayerSelection : MonoBehaviour
{
    /// <summary>
    /// Back loads PreviousScene only in level mode and returns to the main menu in other modes;
    /// NextScene is loaded directly or through the loading screen, depending on
    /// EnableLoadingScreen.
    /// </summary>
    [VerticalGroup ("PlayerSelection", PaddingTop = 5)]
	[BoxGroup ("PlayerSelection/Scene Settings")]
	[SerializeField] Scenes PreviousScene;
	[BoxGroup ("PlayerSelection/Scene Settings")]
	[SerializeField] Scenes NextScene;
	[BoxGroup ("PlayerSelection/Scene Settings")]
	[SerializeField] bool EnableLoadingScreen = false;


    [VerticalGroup ("UI", PaddingTop = 5)]
	[FoldoutGroup ("UI/UI References")]
	[SerializeField] Selection_UI SelectionUI;
	/// <summary>
	/// Scene references; CoinsAmount shows the saved coin total and PlayLevel is enabled by
	/// GetPlayerInfo.
	/// </summary>
	[System.Serializable] public class Selection_UI
	{
		[Header ("Player Attributes")]
		public Text PlayerName;
		public Text CoinsAmount;
		public Text PurchaseAmount;
		[ListDrawerSettings (Expanded = true, ShowIndexLabels = true, DraggableItems = false)] 
		public Image[] AtrributeFillBars;
		[Header ("UI Buttons")]
		public Button PlayLevel;
		public Button NextPlayer;
		public Button PreviousPlayer;
	}


	/// <summary>
	/// An index in Players matches the same index in SaveData.isPlayerUnlocked and is one less than
	/// GameManager.CurrentPlayer.
	/// </summary>
	[VerticalGroup ("Attributes", PaddingTop = 5)]
	[FoldoutGroup ("Attributes/Player Attributes", true)]
	[ListDrawerSettings (Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetPlayerName", ShowPaging = true, NumberOfItemsPerPage = 10)]
	[SerializeField] PlayerAttributes[] Players;
	[System.Serializable] public class PlayerAttributes
	{
		public string GetPlayerName ()
		{
			return PlayerName; 
		}
		[BoxGroup ("Player Data")]
		public string PlayerName;
		[BoxGroup ("Player Data")]
		public Button PlayerObject;
		[BoxGroup ("Player Data")][Tooltip ("Text to display when this Player is locked.")]
		public Image PlayerSprite;
		/// <summary>
		/// Rewritten by GetPlayerInfo on every refresh; SelectThis reads it to choose between
		/// selecting and buying.
		/// </summary>
		[BoxGroup ("Player Data")][Tooltip ("Is this Player locked?")]
		public bool playerunlocked = false; //Lock or Unlock the Player
		[BoxGroup ("Player Data")]
		public GameObject PurchaseButton;
		[BoxGroup ("Player Purchase Meta")]
		public  ItemPurchaseTypes PurchaseType ;
		/// <summary>
		/// ShowIf names the predicate methods below, so the inspector only shows the price fields
		/// that match PurchaseType.
		/// </summary>
		[ShowIf ("VirtualItemBasedUnlock")]
		[BoxGroup ("Player Purchase Meta")]
		[Tooltip ("Price of player in coins.")]
		public int VirtualItemPrice;
		[Tooltip ("Price of player in real currency.")]
		[BoxGroup ("Player Purchase Meta")]
		[ShowIf ("CurrencyBasedUnlock")]
		public float CurrencyItemPrice;
		/// <summary>
		/// Passed to BuyInAppProduct, so it must stay in step with the product order in the billing
		/// settings.
		/// </summary>
		[Tooltip ("Item index of player in-app in NPSettings.")]
		[BoxGroup ("Player Purchase Meta")]
		[ShowIf ("CurrencyBasedUnlock")]
		public int CurrencyItemIndex;
		[BoxGroup ("Player Purchase Meta")]
		[ShowIf ("LevelBasedUnlock")]
		public int LevelRequired;
		public bool LevelBasedUnlock ()
		{
			return PurchaseType.Equals (ItemPurchaseTypes.LevelBased);
		}
		public bool VirtualItemBasedUnlock ()
		{
			return PurchaseType.Equals (ItemPurchaseTypes.VirtualItem);
		}
		public bool CurrencyBasedUnlock ()
		{
			return PurchaseType.Equals (ItemPurchaseTypes.CurrencyItem);
		}
	}
	/// <summary>
	/// Read from GDK settings; when false, every player is treated as unlocked without checking
	/// saved data.
	/// </summary>
	bool LockPlayers;
	bool EnableAd = false;
	AdTypes AdType;
	int SequenceID = 0;
	/// <summary>
	/// Active only when a rewarded video is ready at scene start.
	/// </summary>
	public GameObject Freecoins;

	void Awake ()
	{
		// CurrentPlayer is one-based, so subtracting one gives the index; e.g. CurrentPlayer 3
		// selects Players[2].
		GameManager.Instance.InitializeGame ();
		CurrentScene = Scenes.PlayerSelection;
		currentPlayer = GameManager.Instance.CurrentPlayer - 1;
	}

	void OnEnable ()
	{
		EasyMonetizer.OnRewardedVideoCompleted += RewardedVideoCompleted;
	}

	void OnDisable ()
	{
		EasyMonetizer.OnRewardedVideoCompleted -= RewardedVideoCompleted;
	}

	void RewardedVideoCompleted ()
	{
		// Each completed rewarded video grants one coin, saved at once and shown on the coin
		// label.
		SaveData.Instance.Coins = SaveData.Instance.Coins + 1;
		GDK_SaveLoad.SaveProgress ();
		UpdateCoinsAmount ();
	}

	public void ShowRewardedVideo ()
	{
		// Placement 0 is the same one checked in CheckRewardedVideoStatus.
		EasyMonetizer.Instance.ShowRewardedVideoAd (0);
	}

	private void CheckRewardedVideoStatus ()
	{
		// Checked only once from Start, so the button does not follow later changes in
		// availability.
		if (EasyMonetizer.Instance.IsRewardedVideoAvailable (0)) {
			Freecoins.SetActive (true);
		} else {
			Freecoins.SetActive (false);
		}
	}

    void Start()
    {
		// InitializeScene sets LockPlayers and InitializePlayers sizes the unlock list; both must
		// finish before GetPlayerInfo reads them.
		CheckRewardedVideoStatus ();
		InitializeScene ();
		InitializePlayers ();
        GetPlayerInfo();
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }
        AdsManager.SceneLoadEvent(CurrentScene.ToString());
	}

	void InitializePlayers ()
	{
		// Publishes Players.Length through GDKSettings; the splash screen sizes the unlock list
		// from that same total.
		GDKSettings.SetTotalPlayers (Players.Length);
		// A fresh save unlocks player 0 and locks the rest; e.g. 4 players give true, false,
		// false, false.
		if (SaveData.Instance.isPlayerUnlocked.Count == 0) {
			for (int i = 0; i < Players.Length; i++) {
				if (i == 0) {
					SaveData.Instance.isPlayerUnlocked.Add (true);
				} else {
					SaveData.Instance.isPlayerUnlocked.Add (false);
				}
			}
		} else if (SaveData.Instance.isPlayerUnlocked.Count < Players.Length) {
			// An older save with fewer entries only gets locked entries appended past its end, so
			// earlier unlocks survive; e.g. 2 saved entries and 4 players append indices 2 and 3.
			for (int i = 0; i < Players.Length; i++) {
				if (i > SaveData.Instance.isPlayerUnlocked.Count - 1) {
					SaveData.Instance.isPlayerUnlocked.Add (false);
				}
			}
		}
		// Saves even when the list was already the right size.
		GDK_SaveLoad.SaveProgress ();
	}

	void InitializeScene ()
	{
		UpdateCoinsAmount ();
		FadeDuration = GDKSettings.GetFadeDuration ();
		LockPlayers = GDKSettings.GetPlayerLockStatus ();
	}
	
    /// <summary>
    /// Walks every player, parenting the highlight under the selected one and recomputing each
    /// player's lock flag, sprite, purchase button and price label.
    /// </summary>
    void GetPlayerInfo()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if(i == currentPlayer)
            {
				HighlightState.SetActive (true);
				HighlightState.transform.SetParent (Players [i].PlayerObject.transform);
				// Zero position and offsets with unit scale make the reparented highlight fill the
				// player button's rect.
				HighlightState.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
				HighlightState.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
				HighlightState.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, 0);
				HighlightState.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, 0);
            }
            if(!LockPlayers)
            {
                // With locking off, PlayLevel is enabled and every player is marked unlocked;
                // sprites and purchase buttons keep their scene state.
                SelectionUI.PlayLevel.interactable = true;
                Players [i].playerunlocked = true;
            }else if(LockPlayers)
			{
                if(IsPlayerUnlocked(i))
				{
                    // Unlocked players show their sprite and hide the purchase button.
                    Players [i].PlayerSprite.enabled = true;
                    SelectionUI.PlayLevel.interactable = true;
                    Players [i].playerunlocked = true;
					Players [i].PurchaseButton.SetActive (false);
                }else if(!IsPlayerUnlocked(i))
				{
					// Locked players hide their sprite and show a purchase button; the price goes
					// to the first Text found under the player button.
					Players [i].PurchaseButton.SetActive (true);
                    Players [i].PlayerSprite.enabled = false;
                    Players [i].playerunlocked = false;
                    switch (Players[i].PurchaseType)
                    {
						// Level-based players keep whatever label they already have.
						case ItemPurchaseTypes.LevelBased:
							break;
                        case ItemPurchaseTypes.VirtualItem:
							Players[i].PlayerObject.GetComponentInChildren<Text> ().text = Players[i].VirtualItemPrice.ToString();
                            break;
                        case ItemPurchaseTypes.CurrencyItem:
                            Players [i].PlayerObject.GetComponentInChildren<Text>().text = Players[i].CurrencyItemPrice.ToString();
                            break;
                    }
                }
            }
        }
    }
	/// <summary>
	/// Level-based players compare SaveData.Level with LevelRequired and ignore the saved flag,
	/// e.g. level 5 with LevelRequired 5 counts as unlocked; paid types read the saved flag, and
	/// None or any other type counts as unlocked.
	/// </summary>
	bool IsPlayerUnlocked (int index)
    {
        switch (Players[index].PurchaseType)
        {
            case ItemPurchaseTypes.None:
                return true;
            case ItemPurchaseTypes.LevelBased:
                if (SaveData.Instance.Level >= Players [index].LevelRequired)
                {
                    return true;
                }else
                {
                    return false;
                }
            case ItemPurchaseTypes.VirtualItem:
            case ItemPurchaseTypes.CurrencyItem:
                return SaveData.Instance.isPlayerUnlocked [index];
            default:
                return true;
        }
    }

	void SetSelectionButtonsState ()
	{
	}

    /// <summary>
    /// Coin purchases finish here, while real-currency purchases are only started and complete
    /// later through the in-app controller's callbacks.
    /// </summary>
    public void PurchasePlayer (int index)
	{
		switch (Players [index].PurchaseType) {
			case ItemPurchaseTypes.VirtualItem:
				// E.g. 120 coins and a price of 100 leave 20 and unlock the player; with 80 coins
				// the shortfall alert shows and nothing changes.
				if (SaveData.Instance.Coins >= Players [index].VirtualItemPrice) {
                SaveData.Instance.Coins -= Players[index].VirtualItemPrice;
				SaveData.Instance.isPlayerUnlocked [index] = true;
                if (GameManager.Instance.IsSFXControllerAvailable ()) {
                    GDK_SFXController.Instance.PlaySingleSFX (SoundType.VirtualItemPurchased);
                }
                NPBinding.UI.ShowAlertDialogWithSingleButton("Player Unlocked", " You have unlocked " + Players[index].PlayerName + ".", "Ok", null);
				// The bought player becomes the selection, and GameManager gets its one-based
				// number.
				currentPlayer = index;
				GameManager.Instance.CurrentPlayer = currentPlayer + 1;
				HighlightState.SetActive (true);
				HighlightState.transform.SetParent (Players [index].PlayerObject.transform);
				HighlightState.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
				HighlightState.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
				HighlightState.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, 0);
				HighlightState.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, 0);
				}else
				{
					NPBinding.UI.ShowAlertDialogWithSingleButton ("Purchase Failed", " You need "+Players [index].VirtualItemPrice.ToString () + " coins to buy this item.", "Ok", null);
				}
				break;

			case ItemPurchaseTypes.CurrencyItem:
				// Nothing is unlocked here; the index selects an entry of the billing product
				// array.
				GDK_InAppController.Instance.BuyInAppProduct (Players [index].CurrencyItemIndex);
				break;
		}
		// Runs for every purchase type, including those that fall through the switch.
		GDK_SaveLoad.SaveProgress ();
		UpdateCoinsAmount ();
		GetPlayerInfo ();
    }

	/// <summary>
	/// The slot unlocked is whatever currentPlayer holds when the in-app callback arrives.
	/// </summary>
	public void PlayerPurchased ()
	{
		//This is called from the InApp Purchase class when the player is bought through an In-App Purchase.
		SaveData.Instance.isPlayerUnlocked [currentPlayer] = true;
		GDK_SaveLoad.SaveProgress ();
        GetPlayerInfo ();
    }

	void UpdateCoinsAmount ()
	{
		SelectionUI.CoinsAmount.text = SaveData.Instance.Coins.ToString ();
	}

    /// <summary>
    /// Zero-based index into Players; GameManager and SaveData store this value plus one.
    /// </summary>
    int currentPlayer = 0;

    /// <summary>
    /// Steps the index by one, stopping at the first and the last entry.
    /// </summary>
    public void SelectPrevious()
    {
		ButtonPressed ();
		currentPlayer = Mathf.Max (currentPlayer - 1, 0);
		GetPlayerInfo ();
    }

    /// <summary>
    /// Stepping does not write the selection to GameManager or SaveData; NextButton writes it to
    /// GameManager when leaving.
    /// </summary>
    public void SelectNext()
    {
		ButtonPressed ();
		currentPlayer = Mathf.Min (currentPlayer + 1, Players.Length - 1);
		GetPlayerInfo ();
    }

    public void SelectThis (int index)
    {
		// Unlocked players become the selection and are written to both SaveData and GameManager
		// as one-based numbers; locked players start a purchase instead.
		if (Players [index].playerunlocked == true) {
			currentPlayer = index;
			SaveData.Instance.CurrentPlayer = currentPlayer + 1;
			GameManager.Instance.CurrentPlayer = currentPlayer + 1;
			HighlightState.SetActive (true);
			HighlightState.transform.SetParent (Players [index].PlayerObject.transform);
			HighlightState.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			HighlightState.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			HighlightState.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, 0);
			HighlightState.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, 0);
		} else {
			PurchasePlayer (index);
		}
    }

	/// <summary>
	/// Set by the first Next or Back press, so later presses during the fade start no second load.
	/// </summary>
	bool StartLoadNextScene = false;
	Scenes CurrentScene;

	public void NextButton ()
	{
		if (!StartLoadNextScene) {
			ButtonPressed ();
			StartLoadNextScene = true;
			// Commits the selection as a one-based number before leaving.
			GameManager.Instance.CurrentPlayer = currentPlayer + 1;
			GameManager.Instance.SessionStartScene = CurrentScene;
			// With the loading screen on, the target goes to GameManager.NextSceneToLoad and the
			// loading screen scene is loaded in its place.
			if (EnableLoadingScreen) {
				GameManager.Instance.NextSceneToLoad = NextScene;
				Fader.Instance.FadeIn (FadeDuration).LoadLevel (Scenes.LoadingScreen.ToString ()).FadeOut (FadeDuration);
			} else {
				Fader.Instance.FadeIn (FadeDuration).LoadLevel (NextScene.ToString ()).FadeOut (FadeDuration);
			}
		}
	}

	void ButtonPressed ()
	{
		if (GameManager.Instance.IsSFXControllerAvailable ()) {
			GDK_SFXController.Instance.PlaySingleSFX (SoundType.ButtonPressed);
		}
	}

	public void BackButton ()
    {
		if (!StartLoadNextScene) {
			Destroy (GameObject.FindGameObjectWithTag ("Particle"));
			Destroy (GameObject.FindGameObjectWithTag ("CC"));
			ButtonPressed ();
			GDK_SaveLoad.SaveProgress ();
			StartLoadNextScene = true;
			LoadPreviousScene ();
		}
    }

	void LoadPreviousScene ()
	{
		if (GameManager.Instance.CurrentGameMode.Equals (GameMode.LevelMode)) {
			Fader.Instance.FadeIn (FadeDuration).LoadLevel (PreviousScene.ToString ()).FadeOut (FadeDuration);
		} else {
			Fader.Instance.FadeIn (FadeDuration).LoadLevel (Scenes.MainMenu.ToString ()).FadeOut (FadeDuration);
		}
	}
	/// <summary>
	/// Default until InitializeScene reads the configured duration.
	/// </summary>
	float FadeDuration = 0.5f;

	/// <summary>
	/// One highlight object, moved under whichever player button is selected.
	/// </summary>
	public GameObject HighlightState;

    /// <summary>
    /// Called by the in-app controller after it has set every saved flag, so only a repaint is
    /// needed here.
    /// </summary>
    public void UnlockAllCars ()
    {
        GetPlayerInfo ();
    }
}
