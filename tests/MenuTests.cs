/*
 * Tests of the main menu and the mode select scene drive them through Play and check the printed
 * output and the shared ApplicationController state. The offline test instead runs the built
 * player as its own process under unshare -n, whose new network namespace leaves no interface but
 * loopback, so internetReachability reports NotReachable. Its fresh temporary working directory
 * means no saved preferences are found.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests {

	[Fact]
	public void TheTowerGoesThroughModeSelectAsTheActivity() {
		Play.Open("MainMenuScene");
		// Set to the other activity first so the assertion shows clicking Tower sets GIVING_TOWER.
		ApplicationController.primaryVRActivity = ApplicationController.GARRAVIK_VIDEO;

		Assert.Contains("Loaded scene ModeSelectScene", Play.Run("click Tower"));
		Assert.Equal(ApplicationController.GIVING_TOWER, ApplicationController.primaryVRActivity);
	}

	[Theory]
	[InlineData(true, "Loaded scene GARRAVIKListScene")]
	[InlineData(false, "GARRAVIK is not interactable")]
	public void TheGarravikListLoadsDirectlyOnlyWhenUnlocked(bool unlocked, string printed) {
		Play.Open("MainMenuScene", new Preferences { garravikUnlocked = unlocked });

		Assert.Contains(printed, Play.Run("click GARRAVIK"));
	}

	[Fact]
	public void DonateLogsItsEventThenOpensTheDonatePage() {
		Play.Open("MainMenuScene");

		// The event line must come directly before the URL line, so the event is logged before the
		// page opens.
		Assert.Contains("Analytics event: Exit Link / Donate / https://example.org/donate\nOpen URL: https://example.org/donate", Play.Run("click Donate"));
	}

	[Fact]
	public void OfflineAPopUpShowsAndNothingLoads() {
		ProcessStartInfo start = new ProcessStartInfo("unshare", "-n dotnet " + Path.Combine(AppContext.BaseDirectory, "Player.dll")) {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			WorkingDirectory = Directory.CreateTempSubdirectory().FullName
		};
		Process player = Process.Start(start);
		player.StandardInput.WriteLine("click Tower");
		// Closing input ends the player's read loop, so ReadToEnd returns.
		player.StandardInput.Close();
		string printed = player.StandardOutput.ReadToEnd();
		player.WaitForExit();

		Assert.Contains("Pop-up: Error: An internet connection is required to use this application.", printed);
		Assert.DoesNotContain("Loaded scene ModeSelectScene", printed);
	}
}

public class ModeSelectTests {

	[Theory]
	[InlineData("Cardboard", ApplicationController.CARDBOARD, true)]
	[InlineData("Magic Window", ApplicationController.MAGIC_WINDOW, false)]
	public void AfterAChoiceLandscapeRightGoesToTheLoaderThreeSecondsLater(string choice, int mode, bool vrMode) {
		Play.Open("ModeSelectScene");

		// After the tilt's frame, wait 2.5 runs 25 frames, 2.5 s at 0.1 s each, with no load
		// allowed.
		Assert.DoesNotContain("Loaded scene", Play.Run("click " + choice, "tilt LandscapeRight", "wait 2.5"));
		// wait 0.6 adds 6 frames and look one more, room for the load about three seconds after
		// the tilt.
		Assert.Contains("Loaded scene GivingTowerLoaderScene", Play.Run("wait 0.6", "look"));
		Assert.Equal(mode, ApplicationController.VRMode);
		Assert.Equal(vrMode, Cardboard.SDK.VRModeEnabled);
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
	}

	[Fact]
	public void WithoutAChoiceLandscapeDoesNothingAndBackGoesToTheMenu() {
		Play.Open("ModeSelectScene");

		// 40 frames, 4 s, with no choice made and no load.
		Assert.DoesNotContain("Loaded scene", Play.Run("tilt LandscapeRight", "wait 4"));
		// back holds Escape for a single frame.
		Assert.Contains("Loaded scene MainMenuScene", Play.Run("back"));
	}
}
