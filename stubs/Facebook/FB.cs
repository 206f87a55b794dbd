// Stand-in for the Facebook sign-in SDK (namespace Facebook.Unity), which is not on this machine.
// Main imports the namespace; FacebookMgr logs in with FB and reads the user of the access token.
// The login dialog answers on the next frame: it grants a token for the account signed in to
// Facebook on this device, which only a test sets (SignedInUser), and is cancelled otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public class LoginResult
	{
		public string Error;
		public bool Cancelled;
		public AccessToken AccessToken;
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; internal set; }
	}

	public static class FB
	{
		static string signedInUser;

		/// <summary>
		/// Stand-in only: the account signed in to Facebook on the device, null for none. A new
		/// account drops the game's token.
		/// </summary>
		public static string SignedInUser
		{
			get { return signedInUser; }
			set
			{
				signedInUser = value;
				AccessToken.CurrentAccessToken = null;
			}
		}

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<LoginResult> callback)
		{
			new GameObject("FacebookLoginDialog").AddComponent<LoginDialog>().answer = () =>
			{
				LoginResult result = new LoginResult();
				if (signedInUser == null)
				{
					result.Cancelled = true;
				}
				else
				{
					AccessToken.CurrentAccessToken = new AccessToken { UserId = signedInUser };
					result.AccessToken = AccessToken.CurrentAccessToken;
				}
				callback(result);
			};
		}

		/// <summary>
		/// The dialog while it is open: it answers on the next frame and closes.
		/// </summary>
		internal class LoginDialog : MonoBehaviour
		{
			internal Action answer;

			void Update()
			{
				Destroy(gameObject);
				answer();
			}
		}
	}
}
