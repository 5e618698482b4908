/*
 * Runs an interstitial ad overlay. ShowAd pauses audio and, after dismissButtonDelay, nearly
 * freezes time and shows the dismiss button. DismissAd restores time and audio and fires the
 * animator's DismissAd trigger. DestroyAd frees the sprite and removes the root object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InterstitialAdFunctionality : MonoBehaviour
{
    #region SERIALIZED_PRIVATE
    [SerializeField]
    private Animator adAnim;
    [SerializeField]
    private GameObject dismissButton;
    [SerializeField]
    private float dismissButtonDelay;
    #endregion
    #region PUBLIC
    public AdLink AdData;
    #endregion
    #region UNITY_CALLBACKS
    private void Awake()
	{
		DontDestroyOnLoad(transform.parent.gameObject);
	}
	#endregion

	#region ADVERTISEMENT_PUBLIC_METHODS
	public void ShowAd()
	{
		AudioListener.pause = true;
		StartCoroutine(ActivateDismissButton());
	}

	IEnumerator ActivateDismissButton()
	{
		yield return new WaitForSeconds(dismissButtonDelay);
		// A tiny non-zero scale keeps the game almost frozen. The wait above runs on scaled time,
		// so it has to finish before time is slowed.
		Time.timeScale = 0.00001f;
		dismissButton.SetActive(true);
	}

	public void DismissAd()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		adAnim.SetTrigger("DismissAd");
	}

	public void DestroyAd()
	{
		Destroy(GetComponent<Image>().sprite);
		Resources.UnloadUnusedAssets();
		Destroy(transform.root.gameObject);
	}

	private void ShowAdBackground()
	{
		transform.GetComponent<Image>().enabled = true;
	}

	public void OpenStoreLink()
	{
		Application.OpenURL(AdData.storeLink);
	}
	#endregion
	#region MOBILE_CALLBACKS
	#endregion
}
