/*
 * Opens the store link of the attached ad data when called.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconAdFunctionality : MonoBehaviour
{	
	public AdLink AdData;

	public void OpenStoreLink()
	{
		Application.OpenURL(AdData.storeLink);
	}
}
