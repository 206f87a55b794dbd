namespace Plugins.NativePlugin
{
    /// <summary>
    /// Contract for a platform store; consumable purchases are fetched one at a time by passing the
    /// previous sku and token.
    /// </summary>
    public interface IStoreBehaviour
    {
        /// <summary>
        /// Initializes the Store and set needed products.
        /// </summary>
        /// <param name="json"> Configuration Json in JSON format</param>
        void InitStore(string json);

        /// <summary>
        /// Initiates the purchase.
        /// </summary>
        /// <param name="productId">Product id.</param>
        void InitiatePurchase(string productId);
        /// <summary>
		/// Restores the purchases.
		/// </summary>
		void RestoreNonConsumablePurchases();

        /// <summary>
		/// Get the next consumable purchase.
		/// After calling this method you need to handle successfull purchase with OnPurchased.
		/// </summary>
		/// <param name="previousSku">Previous sku.</param>
		/// <param name="previousToken">Previous token.</param>
		void GetNextConsumablePurchase(string previousSku, string previousToken);
    }
}
