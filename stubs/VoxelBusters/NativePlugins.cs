// Stand-in for the VoxelBusters native plug-ins (not the plug-ins): billing, native alerts, the share
// sheet and the review prompt. Alerts, sheets and prompts print what they show and call back. The
// store answers unpaid: a purchase fails and a restore finds nothing.
using System;
using UnityEngine;
using VoxelBusters.NativePlugins.UI;

namespace VoxelBusters.NativePlugins
{
	public enum eBillingTransactionState
	{
		PURCHASED,
		FAILED
	}

	public enum eBillingTransactionVerificationState
	{
		SUCCESS
	}

	public enum eShareResult
	{
		CLOSED,
		CANCELLED
	}

	public class BillingProduct
	{
		public string ProductIdentifier { get; set; }
		public bool IsConsumable { get; set; }
	}

	public class BillingTransaction
	{
		public string ProductIdentifier { get; set; }
		public eBillingTransactionState TransactionState { get; set; }
		public eBillingTransactionVerificationState VerificationState { get; set; }
	}

	public class Billing
	{
		public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
		public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
		public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;

		public void RequestForBillingProducts(BillingProduct[] products)
		{
			if (DidFinishRequestForBillingProductsEvent != null)
			{
				DidFinishRequestForBillingProductsEvent(products, null);
			}
		}

		public void BuyProduct(BillingProduct product)
		{
			Console.WriteLine("[Billing] buy " + product.ProductIdentifier);
			BillingTransaction transaction = new BillingTransaction { ProductIdentifier = product.ProductIdentifier, TransactionState = PurchaseState(product), VerificationState = eBillingTransactionVerificationState.SUCCESS };
			if (DidFinishProductPurchaseEvent != null)
			{
				DidFinishProductPurchaseEvent(transaction);
			}
		}

		/// <summary>No payment is ever made here, so every purchase fails.</summary>
		protected virtual eBillingTransactionState PurchaseState(BillingProduct product)
		{
			return eBillingTransactionState.FAILED;
		}

		public void RestorePurchases()
		{
			Console.WriteLine("[Billing] restore purchases");
			if (DidFinishRestoringPurchasesEvent != null)
			{
				DidFinishRestoringPurchasesEvent(RestoredTransactions(), null);
			}
		}

		/// <summary>Nothing was ever bought here, so nothing is restored.</summary>
		protected virtual BillingTransaction[] RestoredTransactions()
		{
			return new BillingTransaction[0];
		}

		public bool IsProductPurchased(BillingProduct product)
		{
			return false;
		}
	}

	public class BillingSettings
	{
		public BillingProduct[] Products = new BillingProduct[0];
	}

	/// <summary>The plug-in's settings asset: the game's product list, set by the host.</summary>
	public static class NPSettings
	{
		public static BillingSettings Billing { get; } = new BillingSettings();
	}

	public class ShareSheet
	{
		public string Text { get; set; }
		public string URL { get; set; }
	}

	public class Sharing
	{
		public void ShowView(ShareSheet sheet, Action<eShareResult> onCompletion)
		{
			Console.WriteLine("[Share] " + sheet.Text.Replace("\n", " | ") + " | " + sheet.URL);
			onCompletion(eShareResult.CLOSED);
		}
	}

	public class RateMyApp
	{
		public void AskForReviewNow()
		{
			Console.WriteLine("[RateMyApp] asks for a review");
		}
	}

	public class NativeUtility
	{
		public RateMyApp RateMyApp { get; } = new RateMyApp();
	}

	public static class NPBinding
	{
		public static NativeUI UI { get; } = new NativeUI();
		public static Sharing Sharing { get; } = new Sharing();
		public static NativeUtility Utility { get; } = new NativeUtility();
		public static Billing Billing { get; set; } = new Billing();
	}

	public class AddressBookContact
	{
	}
}

namespace VoxelBusters.NativePlugins.UI
{
	public class NativeUI
	{
		public void ShowAlertDialogWithSingleButton(string title, string message, string button, Action<string> onCompletion)
		{
			Console.WriteLine("[Alert] " + title + ": " + message + " [" + button + "]");
			if (onCompletion != null)
			{
				onCompletion(button);
			}
		}

		public void SetPopoverPointAtLastTouchPosition()
		{
		}
	}
}

namespace VoxelBusters.NativePlugins.Internal
{
	public class NPDisabledFeatureDemo : MonoBehaviour
	{
	}
}

namespace VoxelBusters.Utility
{
	public class GUIScrollView
	{
	}
}
