/*
 * Implements the NativePlugin contract for macOS, where only Init reaches native code, passing the
 * game object name and the debug setting to _init. The remaining members either do nothing or
 * return fixed empty values. Methods whose callers wait for an answer raise the matching
 * UnityBridge callback synchronously, before they return. Callers must therefore cope with a
 * result or failure arriving during the call itself.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using System.Runtime.InteropServices;

namespace Plugins.NativePlugin
{
	public class NativePluginMacOS : NativePlugin
	{
		/// <summary>
		/// "__Internal" resolves the symbol from code linked into the app binary, not from a
		/// separately loaded library.
		/// </summary>
		[DllImport( "__Internal" )] static extern void _init( string gameObjectName_, bool isDebug );

		public NativePluginMacOS( string gameObjectName ) : base( gameObjectName ) { }

		public override void Init()
		{
			// IsDebug is read once, here; changing the setting later does not resend it.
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
			// Fails store setup straight away, which leaves the store unusable on this platform.
			UnityBridge.onStoreInitializeFailed();
		}
		
		public override void InitiatePurchase( string productId )
		{
			// Purchases fail immediately, so purchase flows end without waiting on a store.
			UnityBridge.onPurchaseFailed( "stub" );
		}

		[Obsolete( "Deprecated", true )]
		public override void RestorePurchase( string productId )
		{
		}
		
		public override void RestoreNonConsumablePurchases()
		{
			// Restore succeeds with zero purchases rather than failing.
			UnityBridge.onPurchasesNonConsumableRestored( new Purchase[ ] { } );
		}

		public override void GetNextConsumablePurchase( string previousSku, string previousToken )
		{
			// Always reports failure, so a loop fetching consumables stops on its first call.
			UnityBridge.onPurchaseGetNextFailed( "stub" );
		}

		public override int GetStoreId()
		{
			return 0;
		}

		public override AreaInsets SafeAreaInsets()
		{
			// A new int[4] is zero-filled, so all four insets are 0.
			return new AreaInsets( new int[4] );
		}

		public override ulong AvailableInternalSize()
		{
			// Any check for a positive required size fails against this.
			return 0;
		}

		public override void ShowAppUpdateDialog()
		{
			// No dialog is shown; the result callback fires at once.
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
			// Always returns an empty string, for any key.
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
			// Doubled quotes and braces are escapes, producing {"user_id": "", "access_token":
			// ""}.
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
			// Reports success without recording anything, so code waiting on unlock callbacks does
			// not stall.
			UnityBridge.onAchievementUnlocked();
		}

		public override void IncrementAchievementGameService( string achievementId, int stepId )
		{
			// Reports the same unlock callback as a full unlock, whatever stepId is.
			UnityBridge.onAchievementUnlocked();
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
			// Fixed placeholder player JSON with the id "editor" and an empty name.
			return "{\"id\": \"editor\", \"name\": \"\"}";
		}
	}
}
