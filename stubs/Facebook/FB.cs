// Stand-in for the Facebook sign-in SDK (namespace Facebook.Unity), which is not on this machine.
// Main imports the namespace; the social-login work gives it the calls it needs.
namespace Facebook.Unity
{
	public static class FB
	{
	}
}
