/*
 * Drives the level selection screen. Awake sets up the game and shows this scene's ads. Start
 * reads the playable-level count and the lock setting, wires each button under LevelsPanel to
 * select its level, and preselects one level. SelectLevel stores the choice in GameManager and
 * shows that level's info text. SwitchLevelState then moves the single HighlightState object under
 * the chosen button and makes the other buttons usable or not, based on PlayableLevels and, when
 * locking is on, the saved progress. NextButton and BackButton share the StartLoadNextScene flag,
 * so only the first press starts a fade and scene change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class GDK_LevelSelection : MonoBehaviour
{

    [VerticalGroup("LevelSelection", PaddingTop = 5)]
	[BoxGroup("LevelSelection/Scene Settings")] [SerializeField] private Scenes PreviousScene;
    [BoxGroup("LevelSelection/Scene Settings")] [SerializeField] private Scenes NextScene;
    /// <summary>
    /// When true, NextButton stores NextScene in GameManager.NextSceneToLoad and loads the
    /// LoadingScreen scene instead, which then loads that stored scene.
    /// </summary>
    [BoxGroup("LevelSelection/Scene Settings")] [SerializeField] private bool EnableLoadingScreen;
    /// <summary>
    /// When true, the info panel is shown and SelectLevel writes LevelInfo[Level - 1] into
    /// InfoText, so LevelInfo needs one entry per level button.
    /// </summary>
    [BoxGroup("LevelSelection/Scene Settings")] [SerializeField] private bool EnableLevelInfo;

    [BoxGroup("LevelSelection/Scene Settings")]
    [VerticalGroup("UI" , PaddingTop = 5)]
    [FoldoutGroup("UI/UI References")] [SerializeField] private GameObject LevelsPanel;
    /// <summary>
    /// A single object that is reparented under whichever button is currently selected, rather than
    /// one highlight per button.
    /// </summary>
    [FoldoutGroup("UI/UI References")] [SerializeField] private GameObject HighlightState;
    [FoldoutGroup("UI/UI References")] [SerializeField] private GameObject InfoPanel;
    [FoldoutGroup("UI/UI References")] [SerializeField] private Text InfoText;

    [VerticalGroup("LevelInfo", PaddingTop = 5)]
    [ListDrawerSettings(Expanded = false, ShowIndexLabels = true, DraggableItems = false, ShowPaging = true, NumberOfItemsPerPage = 10)]
    [Multiline] [ShowIf("EnableLevelInfo" , true)] [SerializeField] private string[] LevelInfo;

    private bool EnableAd;
    private float FadeDuration = 0.5f;
    /// <summary>
    /// These defaults are overwritten in InitializeScene from GDKSettings before any button state
    /// is computed.
    /// </summary>
    private int PlayableLevels = 10;
    private bool LockLevels;
    private AdTypes AdType;
    private int SequenceID;
    private Scenes CurrentScene;
    private List<Button> LevelButtons = new List<Button>();
    /// <summary>
    /// Set by the first NextButton or BackButton call and never cleared in this class, so later
    /// presses are ignored while the fade and load run.
    /// </summary>
    private bool StartLoadNextScene = false;

    void Awake()
    {
        GameManager.Instance.InitializeGame();
        AdsManager.DestroyIcon();
        InitializeAds();
    }

    void Start()
    {
        InitializeScene();
        InitializeLevels();

        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }

		AdsManager.SceneLoadEvent (CurrentScene.ToString ());

	}

	void InitializeAds()
	{
        CurrentScene = Scenes.LevelSelection;

        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);

        AdsManager.ShowAds(SequenceID, EnableAd, AdType, CurrentScene);
	}

	void InitializeScene()
	{
		PlayableLevels = GDKSettings.GetPlayableLevels ();
		LockLevels = GDKSettings.GetLevelLockStatus ();
		FadeDuration = GDKSettings.GetFadeDuration ();

		HighlightState.SetActive (false);

		if (EnableLevelInfo)
		{
			InfoPanel.SetActive (true);
		}

		else 
		{
			InfoPanel.SetActive (false);
		}
	}

	void InitializeLevels()
	{
		// With no argument, GetComponentsInChildren returns only active buttons, in hierarchy
		// order, so the first child button becomes level 1.
		Button[] levelButton = LevelsPanel.transform.GetComponentsInChildren<Button>();

		for (int i = 0; i < levelButton.Length; i++)
		{ 
			levelButton[i].gameObject.name = (i + 1).ToString();
			LevelButtons.Add(levelButton[i]);
		}

		// The names were just set to 1, 2, 3 and so on, and the numeric parse sorts 10 after 9, so
		// this keeps hierarchy order where a string sort would put "10" before "2".
		LevelButtons = LevelButtons.OrderBy(x=>int.Parse(x.gameObject.name)).ToList();

		for (int i =0 ; i <LevelButtons.Count; i++)
		{
			// Copied into a per-iteration local so each listener captures its own number; a lambda
			// capturing i would see the loop's final value.
			int Level = i + 1;

			LevelButtons[i].GetComponentInChildren <Text>().enabled = false;
			LevelButtons[i].onClick.AddListener (() => SelectLevel(Level));

			if (GameManager.Instance.IsSFXControllerAvailable())
			{
				LevelButtons[i].onClick.AddListener(() => GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed));
			}

			// Selecting each level while wiring runs SwitchLevelState repeatedly; the preselection
			// after the loop decides the final highlight.
			SelectLevel (Level);
		}

		// With locking, preselect the saved level capped at PlayableLevels. For example, saved
		// level 12 with 10 playable selects 10, while saved level 4 selects 4.
		if (LockLevels) {
			if (SaveData.Instance.Level > PlayableLevels) {
				SelectLevel (PlayableLevels);
			} else {
				SelectLevel (SaveData.Instance.Level);
			}

		} else {
			SelectLevel (1);	
		}
	}

    /// <summary>
    /// Level is 1-based. It is written to GameManager.Instance.CurrentLevel before the buttons are
    /// refreshed.
    /// </summary>
    void SelectLevel(int Level)
    {
        GameManager.Instance.CurrentLevel = Level;
        if (EnableLevelInfo)
        {
            InfoText.text = LevelInfo[Level - 1];
        }
        SwitchLevelState(Level);
    }

    /// <summary>
    /// Button index i is 0-based, so button i stands for level i + 1 and is the selected one when i
    /// == Level - 1. Without locking, only the first PlayableLevels buttons are usable. With
    /// locking, a button must also satisfy i &lt; SaveData.Instance.Level, so saved level 3 opens
    /// buttons 0 to 2.
    /// </summary>
    void SwitchLevelState(int Level)
    {
        for (int i = 0; i < LevelButtons.Count; i++)
        {
            if (!LockLevels)
            {
                if (i < PlayableLevels)
                {
                    if (i == (Level - 1))
                    {
                        HighlightState.SetActive(true);
                        HighlightState.transform.SetParent(LevelButtons[i].gameObject.transform);
                        // Zero offsets put the highlight's edges on its anchors, so it covers the
                        // button when those anchors span the parent.
                        HighlightState.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                        HighlightState.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                    }

                    else 
					{
						LevelButtons[i].interactable = true;
					}
                }

                else 
				{
					LevelButtons[i].interactable = false;
					LevelButtons[i].GetComponentInChildren<Text>().enabled = false;
				}
            }

            else if (LockLevels)
            {
                if (i < SaveData.Instance.Level)
                {
                    if (i < PlayableLevels)
                    {
                        if (i == (Level - 1))
                        {
                            HighlightState.SetActive(true);
                            HighlightState.transform.SetParent(LevelButtons[i].gameObject.transform);
                            HighlightState.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                            HighlightState.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                        }

                        else
						{
							LevelButtons[i].interactable = true;
						}
                    }

                    else 
					{
						LevelButtons[i].interactable = false;
						LevelButtons[i].GetComponentInChildren<Text>().enabled = false;
					}
                }

                else 
				{
					LevelButtons[i].interactable = false;
					LevelButtons[i].GetComponentInChildren<Text>().enabled = false;
				}
            }
        }
    }

    void ButtonPressed()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    public void NextButton()
    {
        if (!StartLoadNextScene)
        {
            StartLoadNextScene = true;

            GameManager.Instance.SessionStartScene = CurrentScene;

            ButtonPressed();

            if (EnableLoadingScreen)
            {
                GameManager.Instance.NextSceneToLoad = NextScene;
                // The Fader calls are chained: fade in, load the loading screen, then fade out,
                // each lasting FadeDuration.
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut (FadeDuration);
            }

            else
            {
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
            }
        }
    }

	public void BackButton()
    {
        if (!StartLoadNextScene)
        {
            ButtonPressed();
            StartLoadNextScene = true;
            LoadPreviousScene();
        }
    }

    void LoadPreviousScene()
    {
        Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut (FadeDuration);
    }
}
