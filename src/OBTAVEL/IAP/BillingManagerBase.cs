/*
 * The game's purchases, kept in PlayerPrefs ("Purchased_<sku>"). Only the store's results
 * (PurchaseSucceded / PurchaseCancelled) change them; no store is reached here, so a product is
 * unpaid until the hidden panel calls those.
 */
using UnityEngine;

namespace OBTAVEL.IAP {
	public abstract class BillingManagerBase {
		public static bool IsProductPurchased(string sku) {
			return PlayerPrefs.GetInt("Purchased_" + sku, 0) == 1;
		}

		///<summary>The product of the settings' products_SKU named so, or null</summary>
		public static ProductProperties GetPropertyByName(string name) {
			foreach (var product in OBTAVELSettings.settings.products_SKU) {
				if (product.product == name) return new ProductProperties(product.product);
			}
			return null;
		}

		static void PurchaseSucceded(string sku) {
			PlayerPrefs.SetInt("Purchased_" + sku, 1);
			PlayerPrefs.Save();
		}

		static void PurchaseCancelled(string sku) {
			PlayerPrefs.DeleteKey("Purchased_" + sku);
			PlayerPrefs.Save();
		}
	}
}
