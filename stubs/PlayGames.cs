// Stand-in for Google Play Games (sign-in service): Activate only says so; Social (UnityEngine.cs)
// does the signing in and the reports.
namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		public static void Activate () { System.Console.WriteLine ("Play Games active"); }
	}
}
