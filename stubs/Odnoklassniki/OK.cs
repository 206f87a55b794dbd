// Stand-in for the Odnoklassniki sign-in SDK (namespace Odnoklassniki), which is not on this
// machine. TableMgr imports the namespace; the social-login work gives it the calls it needs.
namespace Odnoklassniki
{
	public static class OK
	{
	}
}
