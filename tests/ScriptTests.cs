/*
 * Exercises three scripts on their own: the growing brick's choice of one visible brick, the logo
 * loader's frame and visibility for an amount, and the save-and-load round trip of preferences.
 * Play.Open gives each run a fresh data folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptTests {

	[Fact]
	public void GrowingBrickShowsOnlyTheBrickThatTheAmountRoundsTo() {
		GrowingBrick growing = new GameObject().AddComponent<GrowingBrick>();
		growing.bricks = Enumerable.Range(0, 10).Select(i => new GameObject()).ToArray();

		// Ten bricks at 0.34 make 3.4, and the brick at index 2 is expected to be the only active
		// one.
		growing.setPercent(0.34f);
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => growing.bricks[i].activeSelf));

		growing.setPercent(0);
		Assert.DoesNotContain(growing.bricks, brick => brick.activeSelf);
	}

	[Fact]
	public void LogoLoaderShowsTheFrameForTheProgressAndHidesAtTheFirst() {
		Play.Open("EmptyScene");
		LogoLoader logo = new GameObject().AddComponent<LogoLoader>();
		logo.spinner = new GameObject();
		SpriteRenderer renderer = logo.spinner.AddComponent<SpriteRenderer>();
		Engine.Frame();

		// Half the progress expects frame 3 with the spinner shown, while 0.1 below expects frame
		// 0 with it hidden.
		logo.SetAmount(0.5f);
		Assert.Equal("circle_blue_animation_3", renderer.sprite.name);
		Assert.True(logo.spinner.activeSelf);

		logo.SetAmount(0.1f);
		Assert.Equal("circle_blue_animation_0", renderer.sprite.name);
		Assert.False(logo.spinner.activeSelf);
	}

	[Fact]
	public void PreferencesComeBackAsSavedAndAMissingFileGivesTheDefaults() {
		Play.Open("EmptyScene", new Preferences { towerHeight = 1200, state = "live", garravikUnlocked = true });
		ApplicationController.Save();
		// Clearing the field makes the asserts below read only what Load rebuilt from
		// preferences.json.
		ApplicationController.preferences = null;

		ApplicationController.Load();
		Assert.Equal(1200, ApplicationController.preferences.towerHeight);
		Assert.Equal("live", ApplicationController.preferences.state);
		Assert.True(ApplicationController.preferences.garravikUnlocked);

		File.Delete(Path.Combine(Application.persistentDataPath, "preferences.json"));
		ApplicationController.Load();
		Assert.Equal("unknown", ApplicationController.preferences.state);
		Assert.Equal(0, ApplicationController.preferences.towerHeight);
	}
}
