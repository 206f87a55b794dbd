/*
 * Android implementation that forwards each operation through Unity's JNI wrappers to a Java
 * bridge class. Init creates the class handle and calls its static init with the object name and
 * settings; every later call re-reads the static instance and, for notifications, purchases, VK
 * and game services, a sub-object field on it. Store operations branch on the configured Android
 * store: the UDP store goes to a C# UdpPurchaser, any other store goes to the Java purchaser. A
 * few members return fixed values without touching Java.
 */
using System.Linq;
using UnityEngine;

namespace Plugins.NativePlugin
{
    public class NativePluginAndroid : NativePlugin
    {
        /// <summary>
        /// Created by a field initializer, so it already exists when the base constructor calls
        /// Init.
        /// </summary>
        private UdpPurchaser udpPurchaser = new UdpPurchaser();

        private AndroidJavaClass _class;
        /// <summary>
        /// Looked up on every access with no caching, so each wrapper call costs an extra JNI field
        /// read; _class must already be set by Init.
        /// </summary>
        private AndroidJavaObject instance { get { return _class.GetStatic<AndroidJavaObject>("instance"); } }
        /// <summary>
        /// Each sub-object is read fresh from instance, so if the Java side replaces one of these
        /// fields, the next call sees the new object.
        /// </summary>
        private AndroidJavaObject notifier { get { return instance.Get<AndroidJavaObject>("notifier"); } }
        private AndroidJavaObject purchaser { get { return instance.Get<AndroidJavaObject>("purchaser"); } }
        private AndroidJavaObject vksocial { get { return instance.Get<AndroidJavaObject>("vksocial"); } }
        private AndroidJavaObject gameservice { get { return instance.Get<AndroidJavaObject>("gameservice"); } }

        public NativePluginAndroid(string gameObjectName) : base(gameObjectName) { }

        public override void Init()
        {
            _class = new AndroidJavaClass("com.galbeto.unitybridge.NativePlugin");
            // Runs from the base constructor, with gameObjectName already assigned.
            _class.CallStatic("init", gameObjectName, NativePluginSettings.BaseUrl, NativePluginSettings.IsDebug);
        }

        public override void PresentLocalNotificationNow(string title, string text)
        {
            notifier.Call("presentLocalNotificationNow", title, text);
        }

        public override void ScheduleLocalNotification(string title, string text, int delay)
        {
            notifier.Call("scheduleLocalNotification", title, text, delay);
        }

        public override void CancelAllLocalNotifications()
        {
            notifier.Call("cancelAllLocalNotifications");
        }

        public override void ClearLocalNotifications()
        {
            notifier.Call("clearLocalNotifications");
        }

        public override int RequestReview()
        {
            // Returns 0 without any native call.
            return 0;
        }

        public override void InitStore(string json)
        {
            // The UDP branch hands over the raw JSON unparsed.
            if (NativePluginSettings.AndroidStore == StoreType.UDPStore)
            {
                udpPurchaser.InitStore(json);
            }
            else
            {
                // Splits the declared products by type; Subscription entries land in neither array
                // and are not passed on. For ids a(0), b(1), c(2) the arrays are [a] and [b], and
                // c is dropped.
                ProductIds ids = JsonUtility.FromJson<ProductIds>(json);
                var nonConsumables = ids.ids.Where(z => z.type == ProductType.NonConsumable).Select(z => z.id).ToArray();
                var consumable = ids.ids.Where(z => z.type == ProductType.Consumable).Select(z => z.id).ToArray();

                 // CallStatic on an AndroidJavaObject invokes a static method of that object's
                 // Java class.
                 instance.CallStatic("initStore", NativePluginSettings.PublicKey, nonConsumables, consumable);
            }
        }

        public override void InitiatePurchase(string productId)
        {
            if (NativePluginSettings.AndroidStore == StoreType.UDPStore)
            {
                udpPurchaser.InitiatePurchase(productId);
            }
            else
            {
                purchaser.Call("initiatePurchase", productId);
            }
        }

        [System.Obsolete("Deprecated", true)]
        public override void RestorePurchase(string productId)
        {
            // Has no UDP branch; it always goes to the Java purchaser.
            purchaser.Call("restorePurchase", productId);
        }

        public override void RestoreNonConsumablePurchases()
        {
            if (NativePluginSettings.AndroidStore == StoreType.UDPStore)
            {
                udpPurchaser.RestoreNonConsumablePurchases();
            }
            else
            {
                purchaser.Call("restoreNonConsumablePurchases");
            }
        }

        public override void GetNextConsumablePurchase(string previousSku, string previousToken)
        {
            if (NativePluginSettings.AndroidStore == StoreType.UDPStore)
            {
                udpPurchaser.GetNextConsumablePurchase(previousSku, previousToken);
            }
            else
            {
                purchaser.Call("getNextConsumablePurchase", previousSku, previousToken);
            }
        }

        public override int GetStoreId()
        {
            // Casts the configured StoreType, so GooglePlay gives 2 and UDPStore 3.
            return (int) NativePluginSettings.AndroidStore;
        }

        public override AreaInsets SafeAreaInsets()
        {
            // Always zero insets; no native query is made.
            return new AreaInsets(new int[4] {0, 0, 0, 0});
        }

        public override ulong AvailableInternalSize()
        {
            // The Java long is cast to ulong in the default unchecked context, so a negative
            // result wraps, e.g. -1 becomes 18446744073709551615.
            return (ulong) instance.CallStatic<long>("availableInternalSize", Application.persistentDataPath);
        }

        public override void ShowAppUpdateDialog()
        {
            instance.Call("showAppUpdateDialog");
        }

        public override void ShowGdprConfirmDialog()
        {
            instance.Call("showGdprConfirmDialog");
        }

        public override void ShowShareDialog(string title, string message, string url)
        {
            // Java receives two arguments: message and url are joined by a newline, so "Play" and
            // "u" become "Play\nu".
            instance.Call("showShareDialog", title, string.Format("{0}\n{1}", message, url));
        }

        public override void SetPreferenceString(string key, string value)
        {
            instance.Call("setPreferenceString", key, value);
        }

        public override string GetPreferenceString(string key)
        {
            return instance.Call<string>("getPreferenceString", key);
        }

        public override void InitVk(string appId, string scope)
        {
            // A static call on the bridge class, while the other VK methods go through the
            // vksocial object.
            instance.CallStatic("initVk", appId, scope);
        }
        
        public override void AuthorizeVk()
        {
            vksocial.Call("authorize");
        }

        public override void AppRequestVk(string type, string userId, string text, string key)
        {
            vksocial.Call("sendRequest", type, userId, text, key);
        }

        public override void JoinGroupVk(string groupId)
        {
            vksocial.Call("joinGroup", groupId);
        }

        public override void LogoutVk()
        {
            vksocial.Call("logout");
        }

        public override bool IsLoggedInVk()
        {
            return vksocial.Call<bool>("isLoggedIn");
        }

        public override string GetAccessTokenVk()
        {
            return vksocial.Call<string>("currentToken");
        }

        public override void ConnectGameService()
        {
            // Connection state uses static bridge methods; achievements, scores and leaderboards
            // go through the gameservice object.
            instance.CallStatic("connectGameService");
        }
    
        public override void DisconnectGameService()
        {
            instance.CallStatic("disconnectGameService");
        }
    
        public override bool IsConnectGameService()
        {
            // Backed by the Java method named isSignInGameService.
            return instance.CallStatic<bool>("isSignInGameService");
        }
    
        public override void UnlockAchievementGameService(string achievementId)
        {
            gameservice.Call("unlockAchievement", achievementId);
        }
    
        public override void IncrementAchievementGameService(string achievementId, int stepId)
        {
            gameservice.Call("incrementAchievement", achievementId, stepId);
        }
    
        public override void ShowAchievementsUIGameService()
        {
            gameservice.Call("showAchievementsUI");
        }

        public override void SubmitScoreGameService(string leaderboardId, long score)
        {
            gameservice.Call("submitScore", leaderboardId, score);
        }

        public override void ShowLeaderboardUIGameService(string leaderboardId)
        {
            gameservice.Call("showLeaderboardUI", leaderboardId);
        }

        public override string GetPlayerGameService()
        {
            return gameservice.Call<string>("getPlayer");
        }
    }
}
