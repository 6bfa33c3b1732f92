/*
 * Runs the example host's entry point in the same process with one job's arguments and checks the
 * text it writes. Both standard output and standard error are captured into one string. Each test
 * then checks it either exactly, or by fragments and by fragments that must be absent. The jobs
 * covered are the big-win banners, the friend and gift cells, the map dots and the settings lists.
 * The static constructor writes the picture file before any test passes its URI to the friend or
 * gift job.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

// The player loop and its clock are one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job as the example host runs it, read from what it prints.
/// </summary>
public class JobTests {
	/// <summary>
	/// Lives in the temp folder so each run reuses one path, and appending ".missing" gives a URI
	/// that cannot load.
	/// </summary>
	static readonly string picture = Path.Combine(Path.GetTempPath(), "slots-tests-picture.png");

	/// <summary>
	/// Runs once before the class's statics are first used, so the file exists before any test
	/// builds a URI from it.
	/// </summary>
	static JobTests() {
		File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
	}

	/// <summary>
	/// Runs the example with the arguments and returns what it printed and logged.
	/// </summary>
	static string Run(params string[] args) {
		var output = new StringWriter();
		// Keeps the current writers so the finally block can restore them even when the entry
		// point throws; otherwise later tests would print into this test's writer.
		var (stdout, stderr) = (Console.Out, Console.Error);
		Console.SetOut(output);
		// Errors go to the same writer, so logged lines such as the bad-texture message appear in
		// order among the timeline.
		Console.SetError(output);
		try {
			// The entry point takes one string array, so the arguments are wrapped as the single
			// element of the invoke array; null is the target because the entry point is static.
			Assembly.Load("example").EntryPoint.Invoke(null, new object[] { args });
		} finally {
			Console.SetOut(stdout);
			Console.SetError(stderr);
		}
		return output.ToString();
	}

	/// <summary>
	/// Checks only that each fragment appears somewhere, not their relative order; a fragment
	/// containing a newline pins two adjacent lines together.
	/// </summary>
	static void AssertPrints(string output, params string[] lines) {
		foreach (var line in lines) {
			Assert.Contains(line, output);
		}
	}

	[Fact]
	public void MegaWinDropsBigThenMegaPlaysTheMusicAndClearsMegaAtTheEnd() {
		// Compares the whole output, so any extra, missing or reordered line fails the test.
		Assert.Equal(@"[ 0.000s] FireBigWin(10, MegaWin)
[ 0.000s] the music plays for 9.00s
[ 0.000s] Big y=450 alpha=0.00 shows
[ 0.000s] big_sound plays
[ 0.000s] CreditRoll_MusicLoop plays, looping
[ 0.250s] hit
[ 0.250s] the screen shakes
[ 0.250s] Big y=330 alpha=1.00 lands
[ 0.350s] flash: _Amount 0.48 in the text's material
[ 1.000s] big_sound stops
[ 4.500s] Mega y=450 alpha=0.00 shows
[ 4.500s] mega_sound plays
[ 4.750s] hit
[ 4.750s] the screen shakes
[ 4.750s] Mega y=330 alpha=1.00 lands
[ 4.850s] flash: _Amount 0.48 in the text's material
[ 5.000s] Big y=50 alpha=0.00 hides
[ 5.500s] mega_sound stops
[ 9.000s] CreditRoll_MusicLoop stops
[ 9.100s] flash: _Amount 0.48 in the text's material
[10.000s] Mega y=50 alpha=0.00 hides
", Run("bigwin", "MegaWin", "10"));
	}

	[Fact]
	public void FiveOfAKindDropsOnlyItsBannerWithoutMusic() {
		var output = Run("bigwin", "FiveOfAKind", "3");
		AssertPrints(output, "[ 0.000s] FiveOfAKind y=450 alpha=0.00 shows", "[ 0.000s] five_of_a_kind_sound plays", "[ 0.250s] hit",
			"[ 0.250s] FiveOfAKind y=330 alpha=1.00 lands", "[ 3.000s] FiveOfAKind y=50 alpha=0.00 hides");
		// The absence of "Big y=" shows no earlier banner was dropped, and the absence of "music"
		// shows no music line was printed.
		Assert.DoesNotContain("Big y=", output);
		Assert.DoesNotContain("music", output);
	}

	[Fact]
	public void CancelHidesTheBannerAtFullAlphaAndNoLaterOneComes() {
		// The fourth argument cancels 3.5 seconds into a 10-second win, before the Epic banner
		// would arrive.
		var output = Run("bigwin", "EpicWin", "10", "3.5");
		AssertPrints(output, "[ 3.500s] CancelBigWin()\n[ 3.500s] Mega y=330 alpha=1.00 hides");
		Assert.DoesNotContain("Epic y=", output);
	}

	[Fact]
	public void FriendCellShowsTheNameAndPictureAndReadsTheCheckbox() {
		AssertPrints(Run("friend", "Ann Lee", new Uri(picture).AbsoluteUri, "on"), "[ 0.000s] Populate: User is \"Ann Lee\"",
			"text \"Ann Lee\", IsChecked True", "picture landed, UVs (0.0, 0.0) (1.0, 0.0) (0.0, 1.0) (1.0, 1.0)");
	}

	[Fact]
	public void FailedPictureIsLoggedAndChangesNothing() {
		// An empty name falls back to "Friend", and the UVs keep their starting values because the
		// picture never loaded.
		AssertPrints(Run("friend", "", new Uri(picture + ".missing").AbsoluteUri), "Bad texture from profile pic",
			"text \"Friend\", IsChecked False", "picture not landed, UVs (0.5, 0.5) (1.0, 0.5) (0.5, 1.0) (1.0, 1.0)");
	}

	[Fact]
	public void GiftCellNamesTheSenderAndCallsBackOnAcceptAndDelete() {
		AssertPrints(Run("gift", "Ann", new Uri(picture).AbsoluteUri, "accept"), "text \"Ann sent you a gift.\"",
			"picture landed, UVs (0.0, 0.0)", "press Accept\n[ 0.100s] onAccept called with the cell of Ann's gift");
		// The sender "-" produces the generic "A friend" text.
		AssertPrints(Run("gift", "-", new Uri(picture).AbsoluteUri, "delete"), "text \"A friend sent you a gift.\"",
			"picture not landed", "press Delete\n[ 0.100s] onDelete called with the cell of Someone's gift");
	}

	[Fact]
	public void PressAfterDestroyCallsNothing() {
		AssertPrints(Run("gift", "Bob", new Uri(picture).AbsoluteUri, "destroy"), "press Accept\n[ 0.100s] no callback was called");
	}

	[Fact]
	public void ReachedDotLightsAtItsDelayAndTheOtherNever() {
		// Above level 5 the timescale is 5 / 20, so dot 4 waits 1 second from its Start on the first frame.
		var output = Run("map", "20", "4", "24");
		AssertPrints(output, "[ 1.017s] dot 4: sprite lobby_pin_light", "dot 24: sprite unchanged");
		Assert.DoesNotContain("dot 24: sprite lobby_pin_light", output);
	}

	[Fact]
	public void SettingsListTheIdsInOrderAndGetConfigMatchesTheExactTypeOnly() {
		var output = Run("settings", "VIPConfig");
		// The numbers are right-aligned to two characters, so " 1." begins the output.
		Assert.StartsWith(" 1. gk_credits_6000000_9999a\n 2. gk_credits_2625000_4999a\n", output);
		AssertPrints(output, " 5. gk_credits_120000_499b", " 7. gk_credits_15000000_9999c", "12. gk_credits_88000_199c", "18. gk_snack\nGetConfig<VIPConfig>(): ",
			"{ Name = Silver, CreditBonusPercent = 0.1, DailyBonusPercent = 0.1, PointRequirement = 1000 }, { Name = Gold");
		// Object is not the exact type of any config, so the lookup reports none.
		Assert.EndsWith("\nGetConfig<Object>(): none\n", Run("settings", "Object"));
	}
}
