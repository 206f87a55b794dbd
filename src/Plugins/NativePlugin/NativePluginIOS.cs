/*
 * Forwards the NativePlugin interface to native iOS functions linked into the app, with the
 * GameObject name as the first argument of every call. Init sends the base URL and the debug flag
 * from NativePluginSettings. InitStore then sends the product ids and the shared secret, after
 * which purchase and restore results come back through the native side. Review, safe area,
 * storage, dialogs, VK and game service calls go straight to their native counterparts. Local
 * notifications and preferences do nothing, and consumable paging and disconnect report back
 * immediately without a native call.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using System.Runtime.InteropServices;

namespace Plugins.NativePlugin
{
	public class NativePluginIOS : NativePlugin
	{
		// init
		[DllImport( "__Internal" )] static extern void _init( string gameObjectName_, string baseUrl, bool isDebug );

		// iap
		[DllImport( "__Internal" )] static extern void _initStore( string gameObjectName_, string sharedSecret, string[] iapIds );
		[DllImport( "__Internal" )] static extern void _initiatePurchase( string gameObjectName_, string productId );
		[DllImport( "__Internal" )] static extern void _restorePurchase( string gameObjectName_, string productId );
		[DllImport( "__Internal" )] static extern void _restoreNonConsumablePurchases( string gameObjectName_ );

		// misc
		[DllImport( "__Internal" )] static extern int _requestReview( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern IntPtr _safeAreaInsets( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern ulong _availableInternalSize( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern void _showAppUpdateDialog( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern void _showGdprConfirmDialog( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern void _showShareDialog( string gameObjectName_, string message, string url );

		// vk
		[DllImport( "__Internal" )] static extern void _vkInit( string gameObjectName_, string appId, string scope );
		[DllImport( "__Internal" )] static extern void _vkAuthorize( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern void _vkLogout( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern string _vkGetAccessToken( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern void _vkSendRequest( string gameObjectName_, string type, string userId, string text, string key );
		[DllImport( "__Internal" )] static extern void _vkJoinGroup( string gameObjectName_, string groupId );
		[DllImport( "__Internal" )] static extern bool _vkIsLoggedIn( string gameObjectName_ );

		// game service
		[DllImport( "__Internal" )] static extern void _gkConnect( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern bool _gkIsAuthenticated( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern void _gkShowLeaderboardUI( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern void _gkShowAchievementsUI( string gameObjectName_ );
		[DllImport( "__Internal" )] static extern void _gkReportScore( string gameObjectName_, string leaderboardId, long value );
		[DllImport( "__Internal" )] static extern void _gkReportAchievement( string gameObjectName_, string achievementId, float percent );
		[DllImport( "__Internal" )] static extern string _gkLocalPlayer( string gameObjectName_ );

		public NativePluginIOS( string gameObjectName ) : base( gameObjectName ) { }
	
		public override void Init()
		{
			// Unlike the WebGL classes, iOS init receives the base URL up front, so later purchase
			// calls carry only the product id.
			_init( this.gameObjectName, NativePluginSettings.BaseUrl, NativePluginSettings.IsDebug );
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
			// The native int result is returned unchanged.
			return _requestReview( this.gameObjectName );
		}

		public override void InitStore( string json )
		{
			var ids = JsonUtility.FromJson<ProductIds>( json );
			// The json must parse into ProductIds with an ids array whose elements carry an id.
			// Only those id strings are sent, along with the shared secret from settings. For
			// example, two entries produce a two-element string array.
			_initStore( this.gameObjectName, NativePluginSettings.SharedSecret, ids.ids.Select( z => z.id ).ToArray( ) );
		}

		public override void InitiatePurchase( string productId )
		{
			_initiatePurchase( this.gameObjectName, productId );
		}
		
		[Obsolete( "Deprecated", true )]
		public override void RestorePurchase( string productId )
		{
			// Still forwarded natively, but the Obsolete error flag makes any direct call to this
			// method fail to compile.
			_restorePurchase( this.gameObjectName, productId );
		}
		
		public override void RestoreNonConsumablePurchases()
		{
			_restoreNonConsumablePurchases( gameObjectName );
		}
		
		public override void GetNextConsumablePurchase( string previousSku, string previousToken )
		{
			// Consumable paging gets an immediate failure callback and never reaches native code.
			UnityBridge.onPurchaseGetNextFailed( "stub" );
		}

		public override int GetStoreId()
		{
			// The configured iOS store enum is returned as its integer value; the Android store
			// setting is not consulted.
			return ( int )NativePluginSettings.IOSStore;
		}

		public override AreaInsets SafeAreaInsets()
		{
			var result = new int[4];
			// Native code returns a pointer to ints. Marshal.Copy reads exactly result.Length (4)
			// values from it, so the native buffer must hold at least four ints in the order
			// AreaInsets expects.
			var ptr = _safeAreaInsets( this.gameObjectName );
			Marshal.Copy( ptr, result, 0, result.Length );

			return new AreaInsets( result );
		}

		public override ulong AvailableInternalSize()
		{
			return _availableInternalSize( gameObjectName );
		}

		public override void ShowAppUpdateDialog()
		{
			_showAppUpdateDialog( this.gameObjectName );
		}

		public override void ShowGdprConfirmDialog()
		{
			_showGdprConfirmDialog( this.gameObjectName );
		}

		public override void ShowShareDialog( string title, string message, string url )
		{
			// The title argument is dropped; only message and url reach the native call.
			_showShareDialog( gameObjectName, message, url );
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
			_vkInit( gameObjectName, appId, scope );
		}

		public override void AuthorizeVk()
		{
			_vkAuthorize( gameObjectName );
		}

		public override void AppRequestVk( string type, string userId, string text, string key )
		{
			_vkSendRequest( gameObjectName, type, userId, text, key );
		}

		public override void JoinGroupVk( string groupId )
		{
			_vkJoinGroup( gameObjectName, groupId );
		}

		public override void LogoutVk()
		{
			_vkLogout( gameObjectName );
		}

		public override bool IsLoggedInVk()
		{
			return _vkIsLoggedIn( gameObjectName );
		}

		public override string GetAccessTokenVk()
		{
			// Returns whatever string native code hands back, with no parsing or checking here.
			return _vkGetAccessToken( gameObjectName );
		}

		// Game Service
		public override void ConnectGameService()
		{
			_gkConnect( gameObjectName );
		}

		public override void DisconnectGameService()
		{
			// The null-conditional invoke skips the callback when no handler is attached;
			// otherwise it reports that disconnecting is unsupported.
			UnityBridge.onGameServiceDisconnected?.Invoke( "not supported method" );
		}

		public override bool IsConnectGameService()
		{
			return _gkIsAuthenticated( gameObjectName );
		}

		public override void UnlockAchievementGameService( string achievementId )
		{
			// Passing 100 as the percent marks the achievement fully complete.
			_gkReportAchievement( gameObjectName, achievementId, 100 );
		}

		public override void IncrementAchievementGameService( string achievementId, int stepId )
		{
			// stepId is converted to float and sent as the percent value, so stepId 25 reports 25
			// percent.
			_gkReportAchievement( gameObjectName, achievementId, stepId );
		}

		public override void ShowAchievementsUIGameService()
		{
			_gkShowAchievementsUI( gameObjectName );
		}

		public override void SubmitScoreGameService( string leaderboardId, long score )
		{
			_gkReportScore( gameObjectName, leaderboardId, score );
		}

		public override void ShowLeaderboardUIGameService( string leaderboardId )
		{
			// The native call takes no leaderboard id, so leaderboardId has no effect on which
			// board is shown.
			_gkShowLeaderboardUI( gameObjectName );
		}

		public override string GetPlayerGameService()
		{
			return _gkLocalPlayer( gameObjectName );
		}
	}
}
