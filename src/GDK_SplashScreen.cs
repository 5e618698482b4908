/*
 * Runs the splash scene: it initializes the game, makes sure the saved unlock list has an entry
 * for each player, plays the splash sound, and after WaitTime seconds fades into NextScene. The
 * player count comes from GDKSettings, with the same rule as the selection screen that player 0
 * starts unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class GDK_SplashScreen : MonoBehaviour
{
	[VerticalGroup ("SplashScreen", PaddingTop = 5, PaddingBottom = 5)]
	[BoxGroup ("SplashScreen/Scene Settings")]
	[SerializeField] Scenes NextScene;

	/// <summary>
	/// Delay in seconds before the fade starts, kept between 1 and 10 in the inspector.
	/// </summary>
	[Range(1, 10)] 
	[BoxGroup ("SplashScreen/Scene Settings")]
	[SerializeField] float WaitTime;

	// Use this for initialization
    void Start()
    {   
		GameManager.Instance.InitializeGame ();
		InitializePlayers ();
        FadeDuration = GDKSettings.GetFadeDuration();
        if(GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.GameSplash);
        }
        StartCoroutine(StartGame());
    }

	void InitializePlayers ()
	{
		if (SaveData.Instance.isPlayerUnlocked.Count == 0) {
			// E.g. a total of 3 gives true, false, false; a total of 0 adds nothing.
			for (int i = 0; i < GDKSettings.GetTotalPlayers (); i++) {
				if (i == 0) {
					SaveData.Instance.isPlayerUnlocked.Add (true);
				} else {
					SaveData.Instance.isPlayerUnlocked.Add (false);
				}
			}
		} else if (SaveData.Instance.isPlayerUnlocked.Count < GDKSettings.GetTotalPlayers ()) {
			for (int i = 0; i < GDKSettings.GetTotalPlayers (); i++) {
				if (i > SaveData.Instance.isPlayerUnlocked.Count - 1) {
					SaveData.Instance.isPlayerUnlocked.Add (false);
				}
			}
		}
		GDK_SaveLoad.SaveProgress ();
	}

	IEnumerator StartGame ()
	{
		yield return new WaitForSeconds (WaitTime);
		LoadNextScene ();
	}
	private void LoadNextScene ()
	{
		// Records the splash scene as the scene where the session began.
		GameManager.Instance.SessionStartScene = Scenes.SplashScreen;
		Fader.Instance.FadeIn(FadeDuration).LoadLevel (NextScene.ToString ()).FadeOut(FadeDuration);
	}
	float FadeDuration = 0.5f;
}
