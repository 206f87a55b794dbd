/*
 * Defines the platform-neutral contract for the native bridge: the data shapes exchanged as JSON
 * with native code, and abstract operations for notifications, the in-app store, preferences,
 * dialogs, VK login and game services. Each platform subclass supplies the operations. The
 * constructor stores the target object name and then calls Init, so a subclass can already use
 * gameObjectName inside Init. Most store, social and dialog operations return void, so their
 * outcomes reach callers through channels other than return values.
 */
using System;
using UnityEngine;

namespace Plugins.NativePlugin
{
    public abstract class NativePlugin
    {
        #region model

        /// <summary>
        /// Serializable so JsonUtility can fill it; field names must match the JSON keys exactly,
        /// snake_case ones included, or those fields keep their defaults.
        /// </summary>
        [Serializable]
        public struct Product
        {
            public string productId;
            public string type;
            public string price;
            public float price_amount;
            public string price_currency_code;
            public string title;
            public string description;
        }

        /// <summary>
        /// JsonUtility reads and writes enums as integers, so this order is part of the JSON
        /// format: NonConsumable 0, Consumable 1, Subscription 2.
        /// </summary>
        public enum ProductType
        {
            NonConsumable,
            Consumable,
            Subscription
        }

        [Serializable]
        public class ProductId
        {
            public string id;

            public ProductType type;

            /// <summary>
            /// Only the id is printed, followed by a newline; for id "coins" the result is
            /// "productId:coins\n".
            /// </summary>
            public override string ToString()
            {
                return string.Format("productId:{0}\n", id);
            }
        }

        /// <summary>
        /// The numeric values matter because the Android subclass returns the cast integer from
        /// GetStoreId: None 0, AppleAppStore 1, GooglePlay 2, UDPStore 3.
        /// </summary>
        public enum StoreType
        {
            None,
            AppleAppStore,
            GooglePlay,
            UDPStore,
        }

        public class AppVersion
        {
            public int storeId;

            public string version;

            public string url;

            public string dateAt;

            /// <summary>
            /// Overwrites only the fields present in the JSON; absent keys keep their defaults,
            /// null strings and storeId 0.
            /// </summary>
            public AppVersion(string jsonString)
            {
                JsonUtility.FromJsonOverwrite(jsonString, this);
            }

            /// <summary>
            /// Describes the running build; url and dateAt stay null.
            /// </summary>
            public AppVersion()
            {
                storeId = UnityBridge.GetStoreId();
                version = Application.version;
            }

            public string toJson()
            {
                return JsonUtility.ToJson(this);
            }
        }

        [Serializable]
        public struct Purchase
        {
            public string orderId;
            public string productId;
            public string token;
            public long time;
            public string type;
            // verification
            public string verificationError;

            /// <summary>
            /// Exact, case-sensitive comparison; a type of "Test" or null does not count as a test
            /// purchase.
            /// </summary>
            public bool isTest()
            {
                return type == "test";
            }

            /// <summary>
            /// Verified means no error text: null and empty both pass, so a purchase parsed without
            /// a verificationError key counts as verified.
            /// </summary>
            public bool IsVerified()
            {
                return string.IsNullOrEmpty(verificationError);
            }
        }

        /// <summary>
        /// JsonUtility cannot parse a top-level JSON array, so the list sits in an ids field; the
        /// expected shape is {"ids":[{"id":"a","type":1}]}.
        /// </summary>
        [Serializable]
        public class ProductIds
        {
            public System.Collections.Generic.List<ProductId> ids;
        }

        public struct AreaInsets
        {
            public int top;

            public int right;

            public int bottom;

            public int left;

            /// <summary>
            /// Reads top, right, bottom, left in that order; the array needs at least four elements
            /// or IndexOutOfRangeException is thrown, and a null array throws
            /// NullReferenceException.
            /// </summary>
            public AreaInsets(int[] arr)
            {
                top = arr[0];
                right = arr[1];
                bottom = arr[2];
                left = arr[3];
            }
        }

        public class Player
        {
            public string id;
            public string name;

            public Player(string id, string name)
            {
                this.id = id;
                this.name = name;
            }
        }

        // vkontakte
        public struct AccessToken
        {
            public string user_id;
            public string email;
            public string access_token;
            public string expires_in;
            public long created;
        }
        
        public struct Inventory
        {
            public Product[] products;
            public Purchase[] purchases;
        }
        
        #endregion

        /// <summary>
        /// Assigned by the constructor before Init runs; the Android subclass passes it to the
        /// native init call.
        /// </summary>
        protected string gameObjectName;

        public Product[] products;

        public abstract void Init();
        public abstract void PresentLocalNotificationNow(string title, string text);
        public abstract void ScheduleLocalNotification(string title, string text, int delay);
        public abstract void CancelAllLocalNotifications();
        public abstract void ClearLocalNotifications();
        public abstract void InitStore(string json);
        public abstract void InitiatePurchase(string productId);
        /// <summary>
        /// The error flag makes any call a compile error; only members also marked obsolete, such
        /// as the overrides, may refer to it.
        /// </summary>
        [System.Obsolete("Deprecated", true)]
        public abstract void RestorePurchase(string productId);
        public abstract void RestoreNonConsumablePurchases();
        public abstract void GetNextConsumablePurchase(string previousSku, string previousToken);
        public abstract int GetStoreId();
        public abstract int RequestReview();
        public abstract ulong AvailableInternalSize();
        public abstract void ShowAppUpdateDialog();
        public abstract void ShowGdprConfirmDialog();
        public abstract void ShowShareDialog(string title, string message, string url);
        public abstract void SetPreferenceString(string key, string value);
        public abstract string GetPreferenceString(string key);
        public abstract AreaInsets SafeAreaInsets();
        // vk
        public abstract void InitVk(string appId, string scope);
        public abstract void AuthorizeVk();
        public abstract string GetAccessTokenVk();
        public abstract void LogoutVk();
        public abstract bool IsLoggedInVk();
        public abstract void AppRequestVk(string type, string userId, string text, string key);
        public abstract void JoinGroupVk(string groupId);
        
        //game services
        public abstract void ConnectGameService();
        public abstract void DisconnectGameService();
        public abstract bool IsConnectGameService();
        public abstract void UnlockAchievementGameService(string achievementId);
        public abstract void IncrementAchievementGameService(string achievementId, int stepId);
        public abstract void ShowAchievementsUIGameService();

        public abstract void SubmitScoreGameService(string leaderboardId, long score);

        public abstract void ShowLeaderboardUIGameService(string leaderboardId);

        public abstract string GetPlayerGameService();

        /// <summary>
        /// Init is a virtual call from the base constructor: it runs after the subclass's field
        /// initializers but before the subclass constructor body, so Init must not depend on
        /// anything set in that body.
        /// </summary>
        public NativePlugin(string gameObjectName)
        {
            this.gameObjectName = gameObjectName;
            Init();
        }
    }
}
