/*
 * Adapts the NativePlugin interface to a WebGL build backed by a Facebook JavaScript layer. Only
 * Init, InitStore and InitiatePurchase cross into browser functions; every other member does
 * nothing, returns a fixed default, or raises the matching UnityBridge callback at once. Init
 * passes the GameObject name and the debug flag from NativePluginSettings. Purchases send the
 * current environment's base URL with the product id. Flows that wait on a callback, such as app
 * update, GDPR confirmation or VK results, get it synchronously inside the call.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using System.Runtime.InteropServices;

namespace Plugins.NativePlugin
{
	public class NativePluginFacebookWebGL : NativePlugin
	{
		// facebook
		[DllImport( "__Internal" )] static extern void _fbInit( string gameObjectName, bool isDebug );
		[DllImport( "__Internal" )] static extern void _fbInitStore();
		[DllImport( "__Internal" )] static extern void _fbInitiatePurchase( string baseUrl, string productId );

		public NativePluginFacebookWebGL( string gameObjectName ) : base( gameObjectName ) { }
	
		public override void Init()
		{
			_fbInit( gameObjectName, NativePluginSettings.IsDebug );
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
			// The json product list is not forwarded; the JavaScript side starts its store with no
			// arguments.
			_fbInitStore();
		}

		public override void InitiatePurchase( string productId )
		{
			// BaseUrl follows NativePluginSettings.Environment, so changing the environment
			// changes where the purchase request is aimed.
			_fbInitiatePurchase( NativePluginSettings.BaseUrl, productId );
		}

		[Obsolete( "Deprecated", true )]
		public override void RestorePurchase( string productId )
		{
		}

		public override void RestoreNonConsumablePurchases()
		{
			// Restore answers immediately with an empty array, so listeners see zero restored
			// purchases rather than no reply.
			UnityBridge.onPurchasesNonConsumableRestored( new Purchase[ ] { } );
		}

		public override void GetNextConsumablePurchase( string previousSku, string previousToken )
		{
			// Paging through consumable purchases is answered with an immediate failure.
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
			UnityBridge.onVkInitialized( "stub" );
		}

		public override void AuthorizeVk()
		{
			UnityBridge.onVkAuthorizeFailed();
		}

		public override string GetAccessTokenVk()
		{
			// Interpolating string.Empty yields a JSON object whose user_id and access_token are
			// both empty strings; the doubled braces and quotes are escapes in the verbatim
			// interpolated string.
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
