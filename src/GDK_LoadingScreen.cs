/*
 * Runs the loading screen. After DelayTime it starts an async load of GameManager.NextSceneToLoad
 * with scene activation held back, and Update eases the LoadingBar fill toward the load progress.
 * Past a fill of 0.8 the bar eases toward full. When the fill reaches 0.98 and progress is at
 * least 0.9, ActivateLevel fades in, waits, lets the new scene activate and fades out.
 * LevelLoadComplete keeps ActivateLevel from starting more than once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class GDK_LoadingScreen : MonoBehaviour
{
    [VerticalGroup("MainMenu", PaddingTop = 5, PaddingBottom = 5)]
    [BoxGroup("MainMenu/Scene Settings")] [SerializeField] private float DelayTime;

    [FoldoutGroup("UI References")] [SerializeField] private Image LoadingBar;

    private bool EnableAd;
    private float FadeDuration = 0.5f;
    private AdTypes AdType;
    private int SequenceID;
    private AsyncOperation Async;
    private bool LevelLoadComplete;
    private Scenes CurrentScene;

    void Awake()
    {
        InitializeAds();        
    }

    void Start()
    {
        InitializeScene();
        StartCoroutine (StartLevelLoad());
    }

    void InitializeAds()
    {
        CurrentScene = Scenes.LoadingScreen;

        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);

        AdsManager.ShowRavenNativeAd();

        AdsManager.ShowNativeAd(SequenceID);
    }

    void InitializeScene()
    {
        FadeDuration = GDKSettings.GetFadeDuration();
        LoadingBar.fillAmount = 0;

        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }
    }

    void Update()
    {
        if (Async != null)
        {
            if (!Async.isDone)
            {
                if (LoadingBar.fillAmount < 0.8f)
                {
					// Lerp with t = Time.deltaTime closes a small share of the gap each frame,
					// about 1.7% of the remaining distance at 60 fps.
					LoadingBar.fillAmount = Mathf.Lerp(LoadingBar.fillAmount, Async.progress, Time.deltaTime);
                }

                else if (LoadingBar.fillAmount >= 0.8f && LoadingBar.fillAmount != 1f)
                {
					LoadingBar.fillAmount = Mathf.Lerp(LoadingBar.fillAmount, 1f, Time.deltaTime * 5);

                    // While allowSceneActivation is false, Unity's progress stops at 0.9, so 0.9
                    // here means the scene is ready to activate.
                    if (LoadingBar.fillAmount >= 0.98f && (Async.progress >= 0.9f) && !LevelLoadComplete)
                    {
                        LevelLoadComplete = true;
                        StartCoroutine(ActivateLevel());
					}
                }
			}
        }
    }

    IEnumerator StartLevelLoad()
    {
        yield return new WaitForSeconds(DelayTime);

        Async = SceneManager.LoadSceneAsync(GameManager.Instance.NextSceneToLoad.ToString());

        // Keeps the new scene waiting at 0.9 progress until ActivateLevel sets this back to true.
        Async.allowSceneActivation = false;

        yield return Async;
    }

    IEnumerator ActivateLevel()
    {
        if (GameManager.Instance.NextSceneToLoad.Equals(Scenes.GamePlay) && GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.CrossFadeMusicLoop(SoundType.GamePlayMusic);
        }

        Fader.Instance.FadeIn(FadeDuration);

        // Waits 0.2 s longer than the fade so the screen is covered before the new scene replaces
        // this one.
        yield return new WaitForSeconds(FadeDuration + .2f);

        Async.allowSceneActivation = true;

        AdsManager.HideRavenNativeAd();

        Fader.Instance.FadeOut(FadeDuration);
    }
}
