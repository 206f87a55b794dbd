/*
 * Adapts NativePlugin to a WebGL build hosted with a VK JavaScript layer. Only Init, InitStore and
 * InitiatePurchase call into browser functions; the rest return defaults, do nothing, or raise
 * UnityBridge callbacks at once. The Vk-named interface methods are not routed to JavaScript here.
 * InitVk reports initialisation immediately and AuthorizeVk always reports failure, so sign-in
 * through this interface never succeeds on this class. Purchases pass the environment's base URL
 * from NativePluginSettings together with the product id.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.Networking;
using System.Runtime.InteropServices;

namespace Plugins.NativePlugin
{
	public class NativePluginVkontakteWebGL : NativePlugin
	{
		// vkontakte
		[DllImport( "__Internal" )] static extern void _vkInit( string gameObjectName, bool isDebug );
		[DllImport( "__Internal" )] static extern void _vkInitStore(  );
		[DllImport( "__Internal" )] static extern void _vkInitiatePurchase( string baseUrl, string productId );

		public NativePluginVkontakteWebGL( string gameObjectName ) : base( gameObjectName ) { }

		public override void Init()
		{
			// Hands the JavaScript side the GameObject name and the debug flag read from settings
			// at this moment.
			_vkInit( this.gameObjectName, NativePluginSettings.IsDebug );
		}

		public override void PresentLocalNotificationNow( string title, string text )
		{
		}

		public override void ScheduleLocalNotification( string title, string text, int delay )
		{
		}
		
		public override void CancelAllLocalNotifications()
		{
		}
		
		public override void ClearLocalNotifications()
		{
		}

		public override int RequestReview()
		{
			return 0;
		}

		public override void InitStore( string json )
		{
			// The json product list is ignored; the browser store is initialised with no
			// arguments.
			_vkInitStore();
		}

		public override void InitiatePurchase( string productId )
		{
			// The base URL is resolved on each call, so it follows the current Environment
			// setting.
			_vkInitiatePurchase( NativePluginSettings.BaseUrl, productId );
		}

		[Obsolete( "Deprecated", true )]
		public override void RestorePurchase( string productId )
		{
		}

		public override void RestoreNonConsumablePurchases()
		{
			// Restore answers at once with an empty array, meaning zero restored purchases.
			UnityBridge.onPurchasesNonConsumableRestored( new Purchase[ ] { } );
		}

		public override void GetNextConsumablePurchase( string previousSku, string previousToken )
		{
			// Consumable paging is answered with an immediate failure.
			UnityBridge.onPurchaseGetNextFailed( "stub" );
		}

		public override int GetStoreId()
		{
			return 0;
		}

		public override ulong AvailableInternalSize()
		{
			return 0;
		}

		public override AreaInsets SafeAreaInsets()
		{
			return new AreaInsets( new int[4] );
		}

		public override void ShowAppUpdateDialog()
		{
			UnityBridge.onAppUpdateResult();
		}

		public override void ShowGdprConfirmDialog()
		{
			UnityBridge.onGdprConfirmResult();
		}

		public override void ShowShareDialog( string title, string message, string url )
		{
		}

		public override void SetPreferenceString( string key, string value )
		{
		}

		public override string GetPreferenceString( string key )
		{
			return string.Empty;
		}
		
		public override void InitVk(string appId, string scope)
		{
			// Reports initialisation immediately with the literal "stub"; appId and scope are
			// unused.
			UnityBridge.onVkInitialized( "stub" );
		}

		public override void AuthorizeVk()
		{
			UnityBridge.onVkAuthorizeFailed();
		}

		public override string GetAccessTokenVk()
		{
			// Produces a JSON object with empty user_id and access_token; the doubled braces and
			// quotes are escapes in the verbatim interpolated string.
			return $@"{{""user_id"": ""{string.Empty}"", ""access_token"": ""{string.Empty}""}}";
		}

		public override void LogoutVk()
		{
		}

		public override bool IsLoggedInVk()
		{
			return false;
		}

		public override void AppRequestVk( string type, string userId, string text, string key )
		{
			// The request result callback fires immediately with an empty string.
			UnityBridge.onVkRequestResult( string.Empty );
		}

		public override void JoinGroupVk( string groupId )
		{
			UnityBridge.onVkGroupJoined();
		}
		
		public override void ConnectGameService()
		{
		}

		public override void DisconnectGameService()
		{
		}

		public override bool IsConnectGameService()
		{
			return false;
		}

		public override void UnlockAchievementGameService( string achievementId )
		{
		}

		public override void IncrementAchievementGameService( string achievementId, int stepId )
		{
		}

		public override void ShowAchievementsUIGameService()
		{
		}

		public override void SubmitScoreGameService( string leaderboardId, long score )
		{
		}

		public override void ShowLeaderboardUIGameService( string leaderboardId )
		{
		}

		public override string GetPlayerGameService()
		{
			// Fixed player JSON with id "editor" and an empty name; the game service is never
			// connected here.
			return "{\"id\": \"editor\", \"name\": \"\"}";
		}
	}
}
