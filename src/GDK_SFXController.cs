using System.Collections;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Persistent sound player: music loops on one source, single effects on another, one clip per
/// SoundType in the order of that enum. Volumes come from SaveData.
/// </summary>
public class GDK_SFXController : MonoBehaviour
{
	public static GDK_SFXController Instance;

	[BoxGroup("Audio Sources")] [SerializeField] private AudioSource MusicSource;
	[BoxGroup("Audio Sources")] [SerializeField] private AudioSource SFXSource;

	[ListDrawerSettings(ShowIndexLabels = true)] [SerializeField] private AudioClip[] Clips;

	[SerializeField] private float CrossFadeDuration = 1f;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void PlayMusicLoop(SoundType sound)
	{
		AudioClip clip = Clips[(int)sound];
		if (MusicSource.isPlaying && MusicSource.clip == clip)
		{
			return;
		}
		MusicSource.clip = clip;
		MusicSource.loop = true;
		MusicSource.volume = SaveData.Instance.MusicVolume;
		MusicSource.Play();
	}

	public void CrossFadeMusicLoop(SoundType sound)
	{
		StartCoroutine(CrossFade(sound));
	}

	IEnumerator CrossFade(SoundType sound)
	{
		for (float t = 0; t < CrossFadeDuration / 2; t += Time.unscaledDeltaTime)
		{
			MusicSource.volume = Mathf.Lerp(SaveData.Instance.MusicVolume, 0, t * 2 / CrossFadeDuration);
			yield return null;
		}
		PlayMusicLoop(sound);
		for (float t = 0; t < CrossFadeDuration / 2; t += Time.unscaledDeltaTime)
		{
			MusicSource.volume = Mathf.Lerp(0, SaveData.Instance.MusicVolume, t * 2 / CrossFadeDuration);
			yield return null;
		}
		MusicSource.volume = SaveData.Instance.MusicVolume;
	}

	public void PlaySingleSFX(SoundType sound)
	{
		SFXSource.PlayOneShot(Clips[(int)sound], SaveData.Instance.SFXVolume);
	}
}
