/*
 * A store product the game sells, by its SKU.
 */
namespace OBTAVEL.OBTAVELSettingsData {
	public class ProductSKU {
		public string product;

		public ProductSKU(string product) {
			this.product = product;
		}
	}
}
