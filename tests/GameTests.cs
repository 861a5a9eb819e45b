/*
 * Each test writes a prefs file, runs the built host as a separate dotnet process and pipes in its
 * commands. It then checks the printed screens and the prefs file the process leaves behind. Tests
 * run one at a time, and every run has its own temporary folder, so runs share no prefs. A
 * screen's index is the command's position plus one, because s[0] holds what the start printed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each run starts the game's host as a user would, on a saved-prefs file, and types commands. Play
/// returns what the start printed, then what each command printed, so s[k] is the kth command's screen.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The prefs file text of the last run, which Saved reads.
	/// </summary>
	string saved;

	string[] Play (string prefs, params string[] commands)
	{
		string dir = Directory.CreateTempSubdirectory ().FullName;
		// Spaces become newlines, so "coins=70 HighScore=42" writes two lines, and "" writes an
		// empty file.
		File.WriteAllText (Path.Combine (dir, "playerprefs.txt"), prefs.Replace (' ', '\n'));
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "Host.dll"))
			{ WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process p = Process.Start (start))
		{
			// Closing input makes the host's ReadLine give null, so the host leaves its loop,
			// saves the prefs and exits.
			p.StandardInput.Write (string.Join ("\n", commands));
			p.StandardInput.Close ();
			string output = p.StandardOutput.ReadToEnd ();
			p.WaitForExit ();
			Assert.Equal (0, p.ExitCode);
			saved = File.ReadAllText (Path.Combine (dir, "playerprefs.txt"));
			// Splits at each "> " that starts a line, which is the host's echo of a command.
			return Regex.Split (output, "(?m)^> ");
		}
	}

	int Saved (string key)
	{
		// Reads the first line of the form key=digits. A missing key leaves the group empty, and
		// then int.Parse throws.
		return int.Parse (Regex.Match (saved, "^" + key + "=(\\d+)", RegexOptions.Multiline).Groups[1].Value);
	}

	static float CameraY (string screen)
	{
		// Reads the camera's y from the first camera line. The pattern takes no minus sign, so
		// only y of zero or more can be read.
		return float.Parse (Regex.Match (screen, @"camera at \(0, ([\d.]+)").Groups[1].Value);
	}

	[Fact]
	public void HomeScreen ()
	{
		string[] s = Play ("coins=70 HighScore=42 noofShip=3 musicOn=0", "tick 50");
		Assert.Contains ("Play Games active", s[0]);
		Assert.Contains ("logged in g+", s[0]);
		Assert.Contains ("coins: 70\n", s[0]);
		Assert.Contains ("highScore: HIGH SCORE : 42", s[0]);
		Assert.Contains ("ship: ship3", s[0]);
		Assert.Contains ("music image: musicOff", s[0]);
		Assert.Contains ("camera sound: muted", s[0]);
		Assert.Contains ("camera at (0, 2, -10)", s[1]);
	}

	[Fact]
	public void HomeNavigation ()
	{
		// Screens s[1] to s[6] follow the six commands: Home, Level1, back Home, Level1 again,
		// Home, then the Store.
		string[] s = Play ("", "click options", "touch play", "escape", "click PlayClicked", "escape", "click shop");
		Assert.Contains ("== Home", s[1]);
		Assert.Contains ("== Level1", s[2]);
		Assert.Contains ("== Home", s[3]);
		Assert.Contains ("== Level1", s[4]);
		Assert.Contains ("== Store", s[6]);
		Assert.Contains ("== fbLevel", Play ("", "click facebook")[1]);
		// Only 2 pieces come back because the Escape on Home sets quit, so the loop stops before
		// it reads "tick 1" and never echoes it.
		s = Play ("", "escape", "tick 1");
		Assert.Contains ("(the game quits)", s[1]);
		Assert.Equal (2, s.Length);
	}

	[Fact]
	public void MusicToggle ()
	{
		// With no prefs the music plays. Toggling it mutes the music and saves 0, and the choice
		// carries into Level1's camera and ship.
		string[] s = Play ("", "click musicToggle", "click PlayClicked", "touch ship", "hit");
		Assert.Contains ("camera sound: playing", s[0]);
		Assert.Contains ("camera sound: muted", s[1]);
		Assert.Contains ("music image: musicOff", s[1]);
		Assert.Contains ("camera sound: muted", s[2]);
		Assert.Contains ("ship sound: muted", s[4]);
		Assert.Equal (0, Saved ("musicOn"));
		s = Play ("musicOn=0", "click musicToggle", "click PlayClicked", "touch ship", "hit");
		Assert.Contains ("camera sound: playing", s[1]);
		Assert.Contains ("music image: musicOn", s[1]);
		Assert.Contains ("camera sound: playing", s[2]);
		Assert.Contains ("ship sound: playing", s[4]);
	}

	[Fact]
	public void RewardedVideoOnHome ()
	{
		// The coins go from 10 to 210 with a Unity video and to 410 with an AdColony one. With no
		// video they stay at 410 and the checknet panel shows until checkNetOk hides it.
		string[] s = Play ("coins=10", "click PlayAVideo", "ads adcolony", "click PlayAVideo", "ads none", "click PlayAVideo", "click checkNetOk");
		Assert.Contains ("coins: 210\n", s[1]);
		Assert.Contains ("coins: 410\n", s[3]);
		Assert.Contains ("coins: 410\n", s[5]);
		Assert.Contains ("showing: checknet", s[5]);
		Assert.Contains ("showing: \n", s[6]);
		Assert.Equal (410, Saved ("coins"));
	}

	[Fact]
	public void AchievementsAndLeaderboard ()
	{
		// Two runs, then Home: s[10] and s[11] are the screens of the two Play Games clicks.
		string[] s = Play ("", "touch play", "touch ship", "tick 605", "hit", "click PlayAgain", "touch ship", "tick 505", "hit",
			"click gotoHOME", "click gpsAchievement", "click gpsLeaderboard");
		Assert.Contains ("Achievements: YOUR_ACHIEVEMENT_ID_50 100\n", s[10]);
		Assert.Contains ("Leaderboard: YOUR_LEADERBOARD_ID 60\n", s[11]);
	}

	[Fact]
	public void RunInLevel1 ()
	{
		// The screens are: s[1] Level1 with its hint and panels, s[2] the touched ship, and s[3]
		// after 105 ticks. In s[4] the drag has moved the ship to x 1. In s[5] the lowest tile,
		// background1 at 0, moves to 40, above background2 at 20. In s[6] Meteor02 gives way to a
		// clone, and s[7] is Home.
		string[] s = Play ("noofShip=3", "touch play", "touch ship", "tick 105", "drag 340 400", "tile", "pass", "escape", "touch play", "tick 50");
		Assert.Contains ("ship collider: size (2.5, 0.6) centre (0, -0.7)", s[1]);
		Assert.Contains ("showing: hint hand powerUps\n", s[1]);
		Assert.Contains ("showing: \n", s[2]);
		Assert.Contains ("label: 10\n", s[3]);
		Assert.Contains ("camera at (0, 10.5, -10)", s[3]);
		Assert.Contains ("ship: ship3 at (0, 8.5, 0)", s[3]);
		Assert.Contains ("ship: ship3 at (1, 10.5, 0)", s[4]);
		Assert.Contains ("background1: blank at (0, 40, 10)", s[5]);
		Assert.DoesNotContain ("Meteor02:", s[6]);
		Assert.Matches (@"Meteor0[1-5]\(Clone\)", s[6]);
		Assert.Contains ("== Home", s[7]);
		Assert.Contains ("camera at (0, 0, -10)", s[9]);
	}

	[Fact]
	public void GameOver ()
	{
		// [4] is the screen after "release": letting go of the ship ends the run.
		string over = Play ("coins=5", "touch play", "touch ship", "tick 305", "release")[4];
		Assert.Contains ("(the phone vibrates)", over);
		Assert.Contains ("background1: blank at (0, 0, 10) red", over);
		Assert.Contains ("showing: gameOver\n", over);
		Assert.Contains ("score: SCORE : 30\n", over);
		Assert.Contains ("highScore: HIGH SCORE : 30\n", over);
		Assert.Contains ("coins: 35\n", over);
		Assert.Contains ("performance: NEW HIGH SCORE :D", over);
		Assert.Contains ("star image: gold", over);
		Assert.Contains ("reported YOUR_LEADERBOARD_ID 30", over);
		Assert.Contains ("(the interstitial ad shows)", over);
		Assert.Equal (30, Saved ("HighScore"));
		Assert.Equal (30, Saved ("HStoday"));
		Assert.Equal (35, Saved ("coins"));
	}

	[Fact]
	public void PowerUps ()
	{
		// The first hit uses up the heart, which vibrates but doesn't end the run; the second hit
		// brings up gameOver. The last Play checks that the shop button loads the Store.
		string[] s = Play ("noofHeart=1", "touch play", "click btnHeartClick", "click btnPlayClick", "touch ship", "tick 105", "hit", "hit");
		Assert.Contains ("power image: heart", s[2]);
		Assert.Contains ("showing: hint hand powerUps power\n", s[2]);
		Assert.Contains ("showing: hint hand power\n", s[3]);
		Assert.Contains ("(the phone vibrates)", s[6]);
		Assert.Contains ("showing: \n", s[6]);
		Assert.Contains ("showing: gameOver\n", s[7]);
		Assert.Equal (0, Saved ("noofHeart"));
		Assert.Contains ("== Store", Play ("", "touch play", "click btnGetPowerUps")[2]);
	}

	[Fact]
	public void AfterGameOver ()
	{
		// Each rewarded video on the game-over screen adds 200 coins, starting from 0.
		string[] s = Play ("", "touch play", "touch ship", "hit", "click playAVideo", "ads adcolony", "click playAVideo", "ads none", "click playAVideo",
			"click checkNetOk", "click PlayAgain", "click gotoHOME");
		Assert.Contains ("coins: 200\n", s[4]);
		Assert.Contains ("coins: 400\n", s[6]);
		Assert.Contains ("showing: checknet\n", s[8]);
		Assert.Contains ("showing: gameOver\n", s[9]);
		Assert.Contains ("== Level1", s[10]);
		Assert.Contains ("== Home", s[11]);
		Assert.Equal (400, Saved ("coins"));
	}

	[Fact]
	public void ShareOnFacebook ()
	{
		// A refused login posts nothing. Once the login is accepted, each click posts.
		string[] s = Play ("HighScore=77", "touch play", "fb refuse", "click screenShareFB", "fb accept", "click screenShareFB", "click screenShareFB");
		Assert.DoesNotContain ("Facebook post", s[3]);
		Assert.Contains ("I challenge you to beat my HIGH SCORE 77", s[5]);
		Assert.Contains ("I challenge you to beat my HIGH SCORE 77", s[6]);
	}

	[Fact]
	public void StoreEconomy ()
	{
		string[] s = Play ("", "click options");
		// The same catalogue is printed at start (s[0]) and again after the options click (s[1]).
		string economy = "Store: currency_coin, coins_10 (10000 currency_coin for 0.99), coins_25 (25000 currency_coin for 1.99), "
			+ "coins_40 (40000 currency_coin for 2.99), coins_60 (60000 currency_coin for 3.99)\n";
		Assert.Contains (economy, s[0]);
		Assert.Contains (economy, s[1]);
	}

	[Fact]
	public void MeteorBandsFromTheirBoundsAndSpacing ()
	{
		// sizes[n - 1] belongs to Meteor n. The loop checks each band's last clone: its number
		// lies in that band's range, and it sits above the previous meteor by the previous
		// meteor's half size plus its own. If Meteor07 (size 9) came first, it would sit at 24 + 4
		// + 4.5 = 32.5.
		float[] sizes = { 9, 8, 8, 8, 7, 9, 9, 6, 10, 8, 10, 6, 10, 7, 8, 8, 8, 10, 11, 8 };
		string[] s = Play ("", "touch play", "touch ship", "tick 1005", "pass", "tick 830", "pass", "tick 714", "pass", "tick 100",
			"hit", "click PlayAgain", "touch ship", "tick 100");
		float y = 24, half = 4;
		for (int band = 1; band <= 3; band++)
		{
			// The pass screens are s[4], s[6] and s[8], taken when the score label reads 100, 200
			// and 300.
			string screen = s[2 + 2 * band];
			Assert.Contains ("label: " + band * 100 + "\n", screen);
			Match m = Regex.Matches (screen, @"Meteor(\d\d)\(Clone\): blank at \(0, ([\d.]+)").Last ();
			int n = int.Parse (m.Groups[1].Value);
			Assert.InRange (n, new[] { 5, 10, 16 }[band - 1], new[] { 10, 15, 20 }[band - 1]);
			y += half + sizes[n - 1] / 2;
			half = sizes[n - 1] / 2;
			Assert.Equal (y, float.Parse (m.Groups[2].Value), 2);
		}
		// In the 100 ticks after the third band the camera climbs 16. After PlayAgain the score is
		// back at 0, and 100 ticks climb 10.
		Assert.Equal (CameraY (s[8]) + 16, CameraY (s[9]), 1);
		Assert.Contains ("label: 0\n", s[12]);
		Assert.Equal (10, CameraY (s[13]), 1);
	}

	[Fact]
	public void LooperClimbsToTheMeteorAndKeepsToItsTag ()
	{
		// "tile" moves background1 only. Each "pass" takes the lowest meteor alone: first
		// Meteor02, then Meteor03, so background2 stays at 20. After three passes two clones are
		// on screen.
		string[] s = Play ("", "touch play", "tile", "pass", "pass", "pass");
		Assert.Contains ("background1: blank at (0, 40, 10)", s[2]);
		Assert.Contains ("Meteor02: blank at (0, 12, -5)", s[2]);
		Assert.DoesNotContain ("(Clone)", s[2]);
		Assert.DoesNotContain ("Meteor02:", s[3]);
		Assert.Contains ("background2: blank at (0, 20, 10)", s[3]);
		Assert.DoesNotContain ("Meteor03:", s[4]);
		Assert.Equal (2, Regex.Matches (s[5], @"\(Clone\): blank").Count);
	}

	[Fact]
	public void MeteorsIgnoredBeforeTheTouchAfterGameOverAndUnderTheShield ()
	{
		// s[2] is a hit before the ship is touched and s[9] a hit after game over; neither
		// vibrates. s[4] is the touch that uses the shield, and s[5] shows that the shield is gone
		// after 210 ticks.
		string[] s = Play ("noofShield=1", "touch play", "hit", "click btnSheildClick", "touch ship", "tick 210", "hit", "tick 100", "hit", "hit");
		Assert.DoesNotContain ("vibrates", s[2]);
		Assert.Contains ("shield used", s[4]);
		Assert.Contains ("showing: shield power\n", s[4]);
		Assert.InRange (CameraY (s[5]), 56.5f, 57.5f);
		Assert.Contains ("showing: \n", s[5]);
		Assert.DoesNotContain ("vibrates", s[6]);
		Assert.Contains ("showing: gameOver\n", s[8]);
		Assert.DoesNotContain ("vibrates", s[9]);
	}

	[Fact]
	public void DoubleScoreDoublesTheCoinsButNotTheHighScore ()
	{
		// [5] is the hit's screen: a score of 30 is doubled to 60 for the coins, while the high
		// score stays at 30.
		string over = Play ("noof2Xmul=1", "touch play", "click btn2XmulClick", "touch ship", "tick 305", "hit")[5];
		Assert.Contains ("score: SCORE : 30 X 2 = 60\n", over);
		Assert.Contains ("highScore: HIGH SCORE : 30\n", over);
		Assert.Contains ("coins: 60\n", over);
		Assert.Equal (30, Saved ("HighScore"));
		Assert.Equal (60, Saved ("coins"));
	}

	[Fact]
	public void RatingTiersAndTheirAchievements ()
	{
		// Each row holds the ticks to run, the rating text, the star, and the achievement
		// reported, or null for none. The screen of each hit is s[4 + 4i].
		string[][] tiers = { new[] { "4005", "AWESOME !!", "gold", "400" }, new[] { "3005", "GREAT JOB !!", "gold", "300" },
			new[] { "2005", "GOOD JOB !!", "silver", "200" }, new[] { "1005", "WELL DONE !!", "bronze", "100" }, new[] { "495", "NICE TRY !!", "bronze", null } };
		List<string> commands = new List<string> { "touch play" };
		foreach (string[] t in tiers)
			commands.AddRange (new[] { "touch ship", "tick " + t[0], "hit", "click PlayAgain" });
		string[] s = Play ("HighScore=1000", commands.ToArray ());
		for (int i = 0; i < tiers.Length; i++)
		{
			string over = s[4 + 4 * i];
			Assert.Contains ("performance: " + tiers[i][1], over);
			Assert.Contains ("star image: " + tiers[i][2], over);
			Assert.Equal (tiers[i][3] != null, over.Contains ("reported YOUR_ACHIEVEMENT_ID_" + tiers[i][3] + " 100"));
		}
	}

	[Fact]
	public void InterstitialOnEveryOtherStart ()
	{
		// Of three game overs, the interstitial shows after the first and the third only.
		string[] s = Play ("", "touch play", "touch ship", "hit", "click PlayAgain", "touch ship", "hit", "click PlayAgain", "touch ship", "hit");
		Assert.Contains ("(the interstitial ad shows)", s[3]);
		Assert.DoesNotContain ("interstitial", s[6]);
		Assert.Contains ("(the interstitial ad shows)", s[9]);
	}

	[Fact]
	public void PowerUpsWithNoneLeftOnlyPointToTheShop ()
	{
		// With no power-ups saved, each button only logs the pointer to the shop, and no power
		// panel appears.
		string[] s = Play ("", "touch play", "click btnHeartClick", "click btn2XmulClick", "click btnSheildClick");
		Assert.Contains ("no of Hearts 0 - go to shop", s[2]);
		Assert.Contains ("no of 2Xmul 0 - go to shop", s[3]);
		Assert.Contains ("no of Shield 0 - go to shop", s[4]);
		Assert.Contains ("showing: hint hand powerUps\n", s[4]);
	}

	[Fact]
	public void DailyBestStartsAgainOnANewDay ()
	{
		string[] run = { "touch play", "touch ship", "tick 105", "hit" };
		// On the same day a run scoring 10 leaves the saved 500. When the saved day is an old one,
		// the best resets to 0, so the run's 10 is saved.
		Play ("HStoday=500 HSday=" + DateTime.Today.ToString ("yyyyMMdd"), run);
		Assert.Equal (500, Saved ("HStoday"));
		Play ("HStoday=500 HSday=20000101", run);
		Assert.Equal (10, Saved ("HStoday"));
	}
}
