// Stand-in for the Facebook SDK (sign-in and sharing): nothing is reached. A login signs in unless
// the host's "fb refuse" has the user decline it; a feed post is printed.
using System;

public class FBResult { }

public static class FB
{
	public static bool refuse;

	public static bool IsLoggedIn { get; private set; }

	public static void Init (Action onInitComplete, Action<bool> onHideUnity) { onInitComplete (); }

	public static void Login (string scope, Action<FBResult> callback)
	{
		IsLoggedIn = !refuse;
		callback (new FBResult ());
	}

	public static void Feed (string link, string linkName, string picture, string linkDescription)
	{
		Console.WriteLine ("Facebook post: " + linkName + ": " + linkDescription + " " + link);
	}
}

public static class FbDebug
{
	public static void Log (string message) { Console.WriteLine (message); }
}
