namespace Plugins.NativePlugin
{
    /// <summary>
    /// The Android UDP store. Its SDK is not on this host, so it answers as a store that is not
    /// there: setup and purchases fail, and nothing is restored.
    /// </summary>
    public class UdpPurchaser : IStoreBehaviour
    {
        public void InitStore(string json)
        {
            UnityBridge.onStoreInitializeFailed.Invoke();
        }

        public void InitiatePurchase(string productId)
        {
            UnityBridge.onPurchaseFailed.Invoke("UDP store is not available");
        }

        public void RestoreNonConsumablePurchases()
        {
            UnityBridge.onPurchasesNonConsumableRestored.Invoke(new NativePlugin.Purchase[] {});
        }

        public void GetNextConsumablePurchase(string previousSku, string previousToken)
        {
            UnityBridge.onPurchaseGetNextFailed.Invoke("UDP store is not available");
        }
    }
}
