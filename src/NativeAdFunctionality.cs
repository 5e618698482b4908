/*
 * Opens the attached ad data's store link with Application.OpenURL when called.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeAdFunctionality : MonoBehaviour
{
	public AdLink AdData;

	#region ADVERTISMENT_PUBLIC_METHODS
	public void OpenStoreLink()
	{
		Application.OpenURL(AdData.storeLink);
	}
	#endregion
}
