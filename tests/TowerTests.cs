/*
 * Checks the tower scenes through Play: the loader's landmark text and timed hand-off, the levels
 * and floors shown for a height and state, the top-of-tower markers, gazing at a video brick, and
 * the elevator's buttons, saved position and sound volumes. Time is advanced with typed wait
 * commands, so each assertion sits at a known number of seconds after Play.Open.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoaderTests {

	/// <summary>
	/// The rows sit either side of the landmark switch; 304 ft and 305 ft both come to about 93 m,
	/// so only the comparison sentence differs.
	/// </summary>
	[Theory]
	[InlineData(304, "It‘s gaining on the Statue of Liberty.")]
	[InlineData(305, "That‘s taller than the Statue of Liberty and it‘s gaining on the Great Pyramid of Giza.")]
	public void TheTextComparesTheHeightWithALandmark(float feet, string comparison) {
		Play.Open("GivingTowerLoaderScene", new Preferences { towerHeight = feet, totalDonationCount = 12 });

		Assert.Equal("The QualeVia Giving Tower is currently " + feet + "ft (93m) tall and\n is made up of 12 donations. " + comparison,
			Play.Find("Text").GetComponent<Text>().text);
	}

	[Fact]
	public void ItLoadsTheTowerByItselfTheSpinnerFollowingTheProgress() {
		Play.Open("GivingTowerLoaderScene");
		GameObject arc = Play.Find("Spinner Arc");

		// At 2.1 s loading has started but the arc is still hidden; 0.5 s later it shows frame 4,
		// and 3 s after that the tower scene has loaded.
		Assert.Contains("start loading", Play.Run("wait 2.1"));
		Assert.False(arc.activeSelf);
		Play.Run("wait 0.5");
		Assert.True(arc.activeSelf);
		Assert.Equal("circle_blue_animation_4", arc.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("Loaded scene GivingTowerScene", Play.Run("wait 3"));
	}

	[Fact]
	public void BackGoesToTheMenu() {
		Play.Open("GivingTowerLoaderScene");

		Assert.Contains("Loaded scene MainMenuScene", Play.Run("click Back"));
	}
}

public class TowerTests {

	/// <summary>
	/// Pre shows one level even at 3000 ft and post shows 167 at 0 ft, so only the live row ties
	/// the count to the height.
	/// </summary>
	[Theory]
	[InlineData("live", 100, 6)]
	[InlineData("pre", 3000, 1)]
	[InlineData("post", 0, 167)]
	public void TheLevelsShownFollowTheHeightAndTheState(string state, float feet, int levels) {
		Play.Open("GivingTowerScene", new Preferences { state = state, towerHeight = feet });

		Assert.Equal(levels, Engine.objects.Count(o => o.name == "Level" && o.activeSelf));
	}

	[Fact]
	public void TheGrowingBrickAndTheARShowTheTop() {
		Play.Open("GivingTowerScene", new Preferences { state = "live", towerHeight = 100, totalDonationCount = 1234, totalDonationsDollars = 56789 });

		// 100 ft is 30.48 m: five levels of 6 m, and 0.48 m of the sixth's first brick.
		Assert.Equal(new[] { "Growing Brick", "Growing Brick 2" }, Engine.objects.Where(o => o.name.StartsWith("Growing") && o.activeInHierarchy).Select(o => o.name));
		Assert.Equal("Height: 100 ft\nDonations: 1,234\nTotal Raised: $56,789", Play.Find("Height Text").GetComponent<Text>().text);
		// 30.48 is 100 ft in metres; the last argument compares to two decimal places.
		Assert.Equal(30.48f, Play.Find("AR").transform.position.y, 2);
	}

	[Fact]
	public void GazingAtAVideoBrickShowsTheARThereThenLoadsTheVideo() {
		Play.Open("GivingTowerScene", new Preferences { state = "post" });
		GameObject brick = Engine.objects.First(o => o.name == "Video Brick(Clone)");

		// After 1.5 s of gaze the AR has moved onto the brick and taken its video, but no scene
		// has loaded; one more second loads the video scene.
		Assert.DoesNotContain("Loaded scene", Play.Run("gaze Video Brick(Clone)", "wait 1.5"));
		GameObject ar = Play.Find("GARRAVIK AR");
		Assert.True(ar.activeSelf);
		Assert.Equal(brick.transform.position, ar.transform.position);
		Assert.Equal(brick.GetComponent<GARRAVIKBrickController>().targetVideo, ar.GetComponent<RYOTAR>().targetVideo);
		Assert.Contains("Loaded scene GARRAVIKVideoScene", Play.Run("wait 1"));
	}
}

public class ElevatorTests {

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1000, 3)]
	[InlineData(3000, 5)]
	public void TheFloorsShownFollowTheHeight(float feet, int floors) {
		Play.Open("GivingTowerScene", new Preferences { towerHeight = feet });

		Assert.Equal(floors, Engine.objects.Count(o => o.name.StartsWith("Floor ") && o.activeInHierarchy));
	}

	[Fact]
	public void AFloorButtonMovesThereAndSavesItsPositionTheSoundsFollowing() {
		Play.Open("GivingTowerScene", new Preferences { towerHeight = 3000 });
		GameObject viewer = Play.Find("Viewer");
		Play.Run("wait 2.5");
		Assert.Equal(new[] { 1f, 0.2f, 0f }, Volumes());

		Play.Run("click Floor 4", "wait 2.5");
		Assert.Equal(500, viewer.transform.position.y);
		Assert.Contains("\"lastPosition\":500", File.ReadAllText(Path.Combine(Application.persistentDataPath, "preferences.json")));
		// After the ride to 500 the city low sound is silent and the wind is at 450 / 550.
		Assert.Equal(new[] { 0f, 1f, 450f / 550 }, Volumes());
		// The button of the floor just reached no longer responds.
		Assert.Contains("Floor 4 is not interactable", Play.Run("click Floor 4"));

		Play.Run("click Cloud", "wait 2.5");
		Assert.Equal(1200, viewer.transform.position.y);
		Assert.Contains("Loaded scene MainMenuScene", Play.Run("click Home", "wait 2.1"));
	}

	[Fact]
	public void AFiveSecondGazeOnAFloorButtonPressesIt() {
		Play.Open("GivingTowerScene", new Preferences { towerHeight = 3000 });
		Play.Run("wait 2.5");

		// A 4.5 s gaze has not moved the viewer; two seconds later, past the five-second press and
		// the ride, it stands at 100.
		Play.Run("gaze Floor 2", "wait 4.5");
		Assert.Equal(0, Play.Find("Viewer").transform.position.y);
		Play.Run("wait 2");
		Assert.Equal(100, Play.Find("Viewer").transform.position.y);
	}

	[Fact]
	public void TheViewerStartsOnTheFloorLastStoodOn() {
		Play.Open("GivingTowerScene", new Preferences { towerHeight = 3000, lastPosition = 250 });

		Assert.Equal(250, Play.Find("Viewer").transform.position.y);
		// The saved 250 puts the viewer at Floor 3, whose label differs from Floor 1's white.
		Assert.NotEqual(Color.white, Play.Find("Floor 3").GetComponent<Text>().color);
		Assert.Equal(Color.white, Play.Find("Floor 1").GetComponent<Text>().color);
	}

	/// <summary>
	/// Returns the volumes in a fixed order, city low, city medium, wind high, so whole arrays can
	/// be compared.
	/// </summary>
	static float[] Volumes() {
		return new[] { "City Low Sound", "City Medium Sound", "Wind High Sound" }.Select(name => Play.Find(name).GetComponent<AudioSource>().volume).ToArray();
	}
}
