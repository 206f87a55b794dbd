/*
 * Bridges NativePlugin to a plain WebGL JavaScript layer through three "__Internal" imports for
 * init, store setup and purchase. Init passes the GameObject name and the debug flag from
 * NativePluginSettings. InitiatePurchase passes the environment's base URL with the product id.
 * Every other member returns a fixed default, does nothing, or raises the matching UnityBridge
 * callback inside the call, so flows waiting on those callbacks finish synchronously.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using System.Runtime.InteropServices;

namespace Plugins.NativePlugin
{
	public class NativePluginWebGL : NativePlugin
	{
		// bridge
		[DllImport( "__Internal" )] static extern void _init( string gameObjectName, bool isDebug );
		
		// iap
		[DllImport( "__Internal" )] static extern void _initStore();
		/// <summary>
		/// Only the base URL and product id cross to JavaScript; the GameObject name was already
		/// supplied by _init.
		/// </summary>
		[DllImport( "__Internal" )] static extern void _initiatePurchase( string baseUrl, string productId );

		public NativePluginWebGL( string gameObjectName ) : base( gameObjectName ) { }
	
		public override void Init()
		{
			_init( this.gameObjectName, NativePluginSettings.IsDebug );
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
			// The json argument is not used; store setup takes no arguments.
			_initStore();
		}

		public override void InitiatePurchase( string productId )
		{
			// BaseUrl is looked up per call from the current Environment.
			_initiatePurchase( NativePluginSettings.BaseUrl, productId );
		}

		[Obsolete( "Deprecated", true )]
		public override void RestorePurchase( string productId )
		{
		}

		public override void RestoreNonConsumablePurchases()
		{
			// An empty array tells listeners that no non-consumable purchases were restored.
			UnityBridge.onPurchasesNonConsumableRestored( new Purchase[ ] { } );
		}

		public override void GetNextConsumablePurchase( string previousSku, string previousToken )
		{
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
			// All four insets are zero.
			return new AreaInsets( new int[4] );
		}

		public override void ShowAppUpdateDialog()
		{
			// Reports the app-update result at once, without showing any dialog.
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
			// VK init reports back immediately with the literal "stub"; appId and scope are not
			// used.
			UnityBridge.onVkInitialized( "stub" );
		}

		public override void AuthorizeVk()
		{
			UnityBridge.onVkAuthorizeFailed();
		}

		public override string GetAccessTokenVk()
		{
			// Yields JSON with empty user_id and access_token; the doubled braces and quotes are
			// escapes in the verbatim interpolated string.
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
			// Fixed player JSON with id "editor" and an empty name.
			return "{\"id\": \"editor\", \"name\": \"\"}";
		}
	}
}
