/*
 * Holds plugin configuration in a ScriptableObject and exposes every field through static
 * properties that go through a lazily created singleton. Instance first loads the asset from
 * Resources by name. If that fails, it falls back to a fresh in-memory instance with field
 * defaults, so reads still work without the asset. Each setter writes only when the value differs
 * and then calls DirtyEditor, whose body is empty. BaseUrl is derived by mapping the selected
 * EnvironmentType through a static table. The platform classes read BaseUrl, IsDebug, SharedSecret
 * and IOSStore at call time, so changes apply to later calls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Plugins.NativePlugin
{
	public class NativePluginSettings : ScriptableObject
	{
		public enum EnvironmentType
		{
			Development,
			Production,
			Local
		}

		/// <summary>
		/// Resources.Load looks the asset up by this name, without extension, in any Resources
		/// folder.
		/// </summary>
		const string SettingsAssetName = "NativePluginSettings";
		const string SettingsPath = "Plugins/NativePlugin/Resources";
		const string SettingsAssetExtension = ".asset";
		public const string VK_IOS_SDK_VERSION = "1.4.6";
		public const string VK_IOS_API_VERSION = "5.40";
		public const string VK_Android_SDK_VERSION = "1.6.8";
		public const string VK_Android_API_VERSION = "5.21";
		public const string PLUGIN_VERSION = "1.1.4";

		/// <summary>
		/// Needs an entry for every EnvironmentType member, because BaseUrl indexes it directly.
		/// </summary>
		static readonly Dictionary<EnvironmentType, string> baseUrls = new Dictionary<EnvironmentType, string>{
			{ EnvironmentType.Development, "https://api.example/scripts_dev/web" },
			{ EnvironmentType.Production, "https://api.example/scripts/web" },
			{ EnvironmentType.Local, "http://192.168.1.27:32778/web" },
		};


		static NativePluginSettings _instance;

		public static NativePluginSettings Instance
		{
			get
			{
				if( _instance == null )
				{
					_instance = Resources.Load<NativePluginSettings>( SettingsAssetName );
					if( _instance == null )
						_instance = CreateInstance<NativePluginSettings>();
				}

				return _instance;
			}
		}

		[SerializeField] bool _checkAppUpdate;
		[SerializeField] bool _isGdprConfirmDialog;
		[SerializeField] string _appLinkTemplate = "https://api.example/{0}/app.html";
		[SerializeField] bool _isDebug;
		[SerializeField] string _vkId = string.Empty;
		[SerializeField] string _vkScope = string.Empty;
		
		// android
		[SerializeField, Header("Android")] NativePlugin.StoreType _androidStore = NativePlugin.StoreType.GooglePlay;
		[SerializeField] string _publicKey = string.Empty;

		// ios
		[SerializeField, Header("iOS")] NativePlugin.StoreType _iOSStore = NativePlugin.StoreType.AppleAppStore;
		[SerializeField] string _iTunesAppId = string.Empty;
		[SerializeField] string _sharedSecret = string.Empty;
		/// <summary>
		/// With no initializer, a fresh instance starts at enum value 0, which is Development.
		/// </summary>
		[SerializeField] EnvironmentType _environment;

		public static bool CheckAppUpdate
		{
			get { return Instance._checkAppUpdate; }
			set
			{
				// The inequality check keeps DirtyEditor from running on writes that change
				// nothing; every setter below repeats this pattern.
				if( Instance._checkAppUpdate != value )
				{
					Instance._checkAppUpdate = value;
					DirtyEditor();
				}
			}
		}

		public static bool IsGdprConfirmDialog
		{
			get { return Instance._isGdprConfirmDialog; }
			set
			{
				if( Instance._isGdprConfirmDialog != value )
				{
					Instance._isGdprConfirmDialog = value;
					DirtyEditor();
				}
			}
		}

		public static bool IsDebug
		{
			get { return Instance._isDebug; }
			set
			{
				if( Instance._isDebug != value )
				{
					Instance._isDebug = value;
					DirtyEditor();
				}
			}
		}

		public static string PublicKey
		{
			get { return Instance._publicKey; }
			set
			{
				if( Instance._publicKey != value )
				{
					Instance._publicKey = value;
					DirtyEditor();
				}
			}
		}

		public static NativePlugin.StoreType IOSStore
		{
			get { return Instance._iOSStore; }
			set
			{
				if( Instance._iOSStore != value )
				{
					Instance._iOSStore = value;
					DirtyEditor();
				}
			}
		}

		public static NativePlugin.StoreType AndroidStore
		{
			get { return Instance._androidStore; }
			set
			{
				if( Instance._androidStore != value )
				{
					Instance._androidStore = value;
					DirtyEditor();
				}
			}
		}

		public static EnvironmentType Environment
		{
			get { return Instance._environment; }
			set
			{
				if( Instance._environment != value )
				{
					Instance._environment = value;
					DirtyEditor();
				}
			}
		}

		public static string VkId
		{
			get { return Instance._vkId; }
			set
			{
				if( Instance._vkId != value )
				{
					Instance._vkId = value;
					DirtyEditor();
				}
			}
		}

		public static string VkScope
		{
			get { return Instance._vkScope; }
			set
			{
				if( Instance._vkScope != value )
				{
					Instance._vkScope = value;
					DirtyEditor();
				}
			}
		}

		public static string AppLinkTemplate
		{
			get { return Instance._appLinkTemplate; }
			set
			{
				if( Instance._appLinkTemplate != value )
				{
					Instance._appLinkTemplate = value;
					DirtyEditor();
				}
			}
		}

		public static string BaseUrl
		{
			// Example: with _environment left at its default, Development, this returns the
			// Development entry. An EnvironmentType cast from an undefined int throws
			// KeyNotFoundException.
			get { return baseUrls[ Instance._environment ]; }
		}

		public static string SharedSecret
		{
			get { return Instance._sharedSecret; }
			set
			{
				if( Instance._sharedSecret != value )
				{
					Instance._sharedSecret = value;
					DirtyEditor();
				}
			}
		}

		public static string ITunesAppId
		{
			get { return Instance._iTunesAppId; }
			set
			{
				if( Instance._iTunesAppId != value )
				{
					Instance._iTunesAppId = value;
					DirtyEditor();
				}
			}
		}

		static void DirtyEditor()
		{
		}
	}
}
