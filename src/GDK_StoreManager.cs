using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Sirenix.OdinInspector;

/// <summary>
/// The main menu's store: coin packs bought through GDK_InAppController and credited here when
/// the purchase finishes.
/// </summary>
public class GDK_StoreManager : MonoBehaviour
{
	public static GDK_StoreManager Instance;

	[System.Serializable] public class CoinPack
	{
		[Tooltip ("Item index of the pack's in-app in NPSettings.")]
		public int ProductIndex;
		public int Coins;
	}

	[VerticalGroup ("Store", PaddingTop = 5)]
	[BoxGroup ("Store/Coin Packs")]
	[SerializeField] CoinPack[] CoinPacks;

	[FoldoutGroup ("UI References")] [SerializeField] GameObject StorePanel;
	[FoldoutGroup ("UI References")] [SerializeField] Text CoinsAmount;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		StorePanel.SetActive (false);
		UpdateCoinsAmount ();
	}

	/// <summary>
	/// Shows the store. The main menu passes false.
	/// </summary>
	public void OpenStore (bool FromGamePlay)
	{
		UpdateCoinsAmount ();
		StorePanel.SetActive (true);
	}

	public void CloseStore ()
	{
		StorePanel.SetActive (false);
	}

	public void BuyCoinPack (int index)
	{
		GDK_InAppController.Instance.BuyInAppProduct (CoinPacks [index].ProductIndex);
	}

	public void CurrencyItemPurchased (string productId)
	{
		for (int i = 0; i < CoinPacks.Length; i++) {
			if (NPSettings.Billing.Products [CoinPacks [i].ProductIndex].ProductIdentifier.Equals (productId)) {
				SaveData.Instance.Coins += CoinPacks [i].Coins;
				GDK_SaveLoad.SaveProgress ();
				UpdateCoinsAmount ();
				if (GameManager.Instance.IsSFXControllerAvailable ()) {
					GDK_SFXController.Instance.PlaySingleSFX (SoundType.CurrencyItemPurchase);
				}
			}
		}
	}

	void UpdateCoinsAmount ()
	{
		CoinsAmount.text = SaveData.Instance.Coins.ToString ();
	}
}
