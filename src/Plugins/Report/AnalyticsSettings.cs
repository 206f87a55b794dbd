using System.Collections.Generic;
using UnityEngine;

namespace Plugins.Report
{
    /// <summary>
    /// Place in Runtime to define analytics settings.
    /// </summary>
    public class AnalyticsSettings : ScriptableObject
    {
        public enum EnvironmentType
        {
            Production,
            Local
        }

#pragma warning disable 168
        /// <summary>
        /// Place analytics link for production environment here
        /// </summary>
        private Dictionary<EnvironmentType, string> baseUrls = new Dictionary<EnvironmentType, string>
        {
            { EnvironmentType.Production, "https://admin.game-studio.example/_api/sm4/analytics/" },
            { EnvironmentType.Local, "http://cms.example/_api/sm4/analytics/" },
        };
        
#pragma warning restore 168

        [SerializeField] private bool _isDebug;
        [SerializeField] private bool _isEnable;
        [SerializeField] private int _timeout = 10; // Timeout in seconds
        [SerializeField] private EnvironmentType _environment = EnvironmentType.Local; // Server address to send reports
        
        private const string SettingsAssetName = "AnalyticsSettings";
        private const string SettingsPath = "Plugins/Report/Resources";
        private const string SettingsAssetExtension = ".asset";

        /// <summary>
        /// Current insatnce of settings.
        /// </summary>
        private static AnalyticsSettings instance;

        /// <summary>
        /// Returns Instance of the service.
        /// </summary>
        public static AnalyticsSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load(SettingsAssetName) as AnalyticsSettings;

                    if (instance == null)
                    {
                        instance = CreateInstance<AnalyticsSettings>();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// IsDebug used to indicate whether analytics is in debug mode.
        /// </summary>
        public static bool IsDebug
        {
            get
            {
                return Instance._isDebug;
            }
            set
            {
                if (Instance._isDebug != value)
                {
                    Instance._isDebug = value;
                    DirtyEditor();
                }
            }
        }

        /// <summary>
        /// IsEnable enables analytics reportings.
        /// </summary>
        public static bool IsEnable
        {
            get
            {
                return Instance._isEnable;
            }
            set
            {
                if (Instance._isEnable != value)
                {
                    Instance._isEnable = value;
                    DirtyEditor();
                }
            }
        }

        /// <summary>
        /// Building mode - Local (in development) or Production.
        /// </summary>
        public static EnvironmentType Environment
        {
            get
            {
                return Instance._environment;
            }
            set
            {
                if (Instance._environment != value)
                {
                    Instance._environment = value;
                    DirtyEditor();
                }
            }
        }

        /// <summary>
        /// Returns base URL for reports (for current environment).
        /// </summary>
        public static string BaseUrl
        {
            get
            {
                return Instance.baseUrls[Instance._environment];
            }
        }

        /// <summary>
        /// Timeout for reports (in seconds).
        /// </summary>
        public static int Timeout
        {
            get
            {
                return Instance._timeout;
            }
            set
            {
                if (Instance._timeout != value)
                {
                    Instance._timeout = value;
                    DirtyEditor();
                }
            }
        }

        static void DirtyEditor()
        {
#if UNITY_EDITOR
            if (instance != null && ApplicationUtils.IsEditing())
            {
                UnityEditor.EditorUtility.SetDirty(instance);
            }
#endif
        }
    }
}
