/*
 * Editor implementation with no native code: most calls do nothing or return fixed values, and
 * callback-style operations invoke UnityBridge events synchronously, so listeners run before the
 * call returns. Store init, purchase, next-consumable, VK authorize and game-service connect
 * report failure; restore, app update, GDPR, VK init, VK request and group join report completion.
 * Init only loads the VK settings asset that GetAccessTokenVk reads.
 */
using UnityEngine;

namespace Plugins.NativePlugin
{
    public class NativePluginEditor : NativePlugin
    {
        VkontakteSettings settings;

        public NativePluginEditor(string gameObjectName) : base(gameObjectName) { }

        public override void Init()
        {
            // Resources.Load returns null when no asset named VkontakteSettings exists in a
            // Resources folder; settings then stays null and GetAccessTokenVk throws
            // NullReferenceException.
            settings = Resources.Load<VkontakteSettings>("VkontakteSettings");
        }

        public override void PresentLocalNotificationNow(string title, string text) { }

        public override void ScheduleLocalNotification(string title, string text, int delay) { }
        
        public override void CancelAllLocalNotifications() { }

        public override void ClearLocalNotifications() { }

        public override int RequestReview() { return 0; }

        public override void InitStore(string json)
        {
            // The failure event fires immediately inside this call, so callers must subscribe
            // before calling.
            UnityBridge.onStoreInitializeFailed.Invoke();
        }

        public override void InitiatePurchase(string productId)
        {
            UnityBridge.onPurchaseFailed.Invoke("stub");
        }

        [System.Obsolete("Deprecated", true)]
        public override void RestorePurchase(string productId)
        {
            UnityBridge.onPurchaseRestored.Invoke(null);
        }

        public override void RestoreNonConsumablePurchases()
        {
            // An empty array rather than null, so listeners see zero restored purchases.
            UnityBridge.onPurchasesNonConsumableRestored.Invoke(new Purchase[] {});
        }

        public override void GetNextConsumablePurchase(string previousSku, string previousToken)
        {
            UnityBridge.onPurchaseGetNextFailed.Invoke("stub");
        }

        public override int GetStoreId()
        {
            // 0 corresponds to StoreType.None.
            return 0;
        }

        public override AreaInsets SafeAreaInsets()
        {
            return new AreaInsets(new int[4] {0, 0, 0, 0});
        }

        public override ulong AvailableInternalSize()
        {
            return 0;
        }

        public override void ShowAppUpdateDialog()
        {
            UnityBridge.onAppUpdateResult.Invoke();
        }

        public override void ShowGdprConfirmDialog()
        {
            UnityBridge.onGdprConfirmResult.Invoke();
        }

        public override void ShowShareDialog(string title, string message, string url) { }

        public override void SetPreferenceString(string key, string value) { }

        /// <summary>
        /// Empty string for every key, never null.
        /// </summary>
        public override string GetPreferenceString(string key)
        {
            return string.Empty;
        }

        public override void InitVk(string appId, string scope)
        {
            UnityBridge.onVkInitialized.Invoke("stub");
        }

        public override void AuthorizeVk()
        {
            UnityBridge.onVkAuthorizeFailed.Invoke();
        }

        public override string GetAccessTokenVk()
        {
            // Doubled braces are literal braces in string.Format; with user "1" and token "t" the
            // result is {"user_id": "1", "access_token": "t"}, whose keys match AccessToken's
            // fields.
            return string.Format("{{\"user_id\": \"{0}\", \"access_token\": \"{1}\"}}", settings.GetUserEditor(), settings.GetTokenEditor());
        }

        public override void LogoutVk() { }

        public override bool IsLoggedInVk() { return false; }

        public override void AppRequestVk(string type, string userId, string text, string key)
        {
            // Reports an empty result string.
            UnityBridge.onVkRequestResult.Invoke(string.Empty);
        }

        public override void JoinGroupVk(string groupId)
        {
            UnityBridge.onVkGroupJoined.Invoke();
        }

        public override void ConnectGameService()
        {
            UnityBridge.onGameServiceConnectFailed.Invoke("stub");
        }
    
        public override void DisconnectGameService()
        {
            
        }
    
        public override bool IsConnectGameService()
        {
            return false;
        }
    
        public override void UnlockAchievementGameService(string achievementId)
        {
            
        }
    
        public override void IncrementAchievementGameService(string achievementId, int stepId)
        {
            
        }
    
        public override void ShowAchievementsUIGameService()
        {
            
        }

        public override void SubmitScoreGameService(string leaderboardId, long score)
        {
            
        }

        public override void ShowLeaderboardUIGameService(string leaderboardId)
        {
            
        }

        public override string GetPlayerGameService()
        {
            // Fixed JSON with id "editor" and an empty name, matching the Player model's fields.
            return "{\"id\": \"editor\", \"name\": \"\"}";
        }
    }
}
