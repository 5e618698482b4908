using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// Sits on the gameplay object tagged "GameController". GameManager reports objectives and losses
/// here; this shows the level complete or level failed panel, whose button goes back to the scene
/// the session started from.
/// </summary>
public class GDK_GameController : MonoBehaviour
{
	[VerticalGroup ("GameController", PaddingTop = 5)]
	[BoxGroup ("GameController/Level Settings")] [SerializeField] int Objectives = 1;
	[BoxGroup ("GameController/Level Settings")] [SerializeField] string[] FailReasons;

	[FoldoutGroup ("UI References")] [SerializeField] GameObject LevelCompletePanel;
	[FoldoutGroup ("UI References")] [SerializeField] GameObject LevelFailedPanel;
	[FoldoutGroup ("UI References")] [SerializeField] Text FailReasonText;

	float FadeDuration = 0.5f;

	void Start ()
	{
		GameManager.Instance.InitializeGC ();
		GameManager.Instance.Objectives = Objectives;
		GameManager.Instance.CurrentGameState = GameState.GamePlaying;
		FadeDuration = GDKSettings.GetFadeDuration ();
		LevelCompletePanel.SetActive (false);
		LevelFailedPanel.SetActive (false);
	}

	public void CheckLevelStatus (int reasonIndex)
	{
		int level = GameManager.Instance.CurrentLevel;
		if (GameManager.Instance.CurrentGameState.Equals (GameState.GameLoose)) {
			FailReasonText.text = FailReasons [reasonIndex];
			LevelFailedPanel.SetActive (true);
			AdsManager.LevelFailedEvent (level);
		} else if (GameManager.Instance.Objectives == 0) {
			if (SaveData.Instance.Level < level + 1) {
				SaveData.Instance.Level = level + 1;
				GDK_SaveLoad.SaveProgress ();
			}
			LevelCompletePanel.SetActive (true);
			AdsManager.LevelCompletedEvent (level);
		}
	}

	public void ContinueButton ()
	{
		Fader.Instance.FadeIn (FadeDuration).LoadLevel (GameManager.Instance.SessionStartScene.ToString ()).FadeOut (FadeDuration);
	}
}
