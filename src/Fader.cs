using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Screen fader kept across scenes and made on first use. FadeIn, LoadLevel and FadeOut queue
/// their steps and return the Fader, so a chain runs in order: the overlay turns opaque, the
/// scene loads, the overlay clears. Fades run in unscaled time, so slowed time does not stall them.
/// </summary>
public class Fader : MonoBehaviour
{
	private static Fader instance;

	public static Fader Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject fader = new GameObject("Fader");
				DontDestroyOnLoad(fader);
				instance = fader.AddComponent<Fader>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Opacity of the overlay: 0 clear, 1 opaque.
	/// </summary>
	private float Alpha = 0;

	private Queue<IEnumerator> Steps = new Queue<IEnumerator>();
	private bool Running = false;

	public Fader FadeIn(float duration)
	{
		return Queue(Fade(1, duration));
	}

	public Fader LoadLevel(string sceneName)
	{
		return Queue(Load(sceneName));
	}

	public Fader FadeOut(float duration)
	{
		return Queue(Fade(0, duration));
	}

	Fader Queue(IEnumerator step)
	{
		Steps.Enqueue(step);
		if (!Running)
		{
			StartCoroutine(RunSteps());
		}
		return this;
	}

	IEnumerator RunSteps()
	{
		Running = true;
		while (Steps.Count > 0)
		{
			IEnumerator step = Steps.Dequeue();
			while (step.MoveNext())
			{
				yield return step.Current;
			}
		}
		Running = false;
	}

	IEnumerator Fade(float target, float duration)
	{
		float start = Alpha;
		for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
		{
			Alpha = Mathf.Lerp(start, target, t / duration);
			yield return null;
		}
		Alpha = target;
	}

	IEnumerator Load(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
		yield break;
	}
}
