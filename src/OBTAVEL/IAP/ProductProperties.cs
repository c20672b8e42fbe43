/*
 * A store product as the billing manager knows it: its SKU.
 */
namespace OBTAVEL.IAP {
	public class ProductProperties {
		public readonly string sku;

		public ProductProperties(string sku) {
			this.sku = sku;
		}
	}
}
