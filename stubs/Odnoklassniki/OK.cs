// Stand-in for the Odnoklassniki sign-in SDK (namespace Odnoklassniki), which is not on this
// machine. TableMgr imports the namespace; OdnoklassnikiMgr signs in with OK.Auth and reads the
// user id. The sign-in dialog answers on the next frame: it signs in the account signed in to
// Odnoklassniki on this device, which only a test sets (SignedInUser), and refuses otherwise.
using System;
using UnityEngine;

namespace Odnoklassniki
{
	public static class OK
	{
		static string signedInUser;

		/// <summary>
		/// Stand-in only: the account signed in to Odnoklassniki on the device, null for none. A
		/// new account ends the game's session.
		/// </summary>
		public static string SignedInUser
		{
			get { return signedInUser; }
			set
			{
				signedInUser = value;
				UserId = null;
			}
		}

		public static string UserId { get; private set; }

		public static bool IsLoggedIn
		{
			get { return UserId != null; }
		}

		public static void Auth(Action<bool> callback)
		{
			new GameObject("OdnoklassnikiAuthDialog").AddComponent<AuthDialog>().answer = () =>
			{
				UserId = signedInUser;
				callback(UserId != null);
			};
		}

		/// <summary>
		/// The dialog while it is open: it answers on the next frame and closes.
		/// </summary>
		internal class AuthDialog : MonoBehaviour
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
