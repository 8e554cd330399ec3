using UnityEngine;
using System.IO;

/// <summary>
/// The state that the scenes share: the preferences kept between runs, and what one scene sets
/// for the next.
/// </summary>
public static class ApplicationController {

	public const int CARDBOARD = 0;
	public const int MAGIC_WINDOW = 1;

	public const int GIVING_TOWER = 0;
	public const int GARRAVIK_VIDEO = 1;

	public static Preferences preferences = new Preferences();
	public static DeviceOrientation orientation;
	public static int VRMode = CARDBOARD;
	public static int primaryVRActivity = GIVING_TOWER;

	/// <summary>The tower's height in feet.</summary>
	public static float functionalHeight {
		get { return preferences.towerHeight; }
	}

	public static float functionalDonations {
		get { return preferences.totalDonationCount; }
	}

	public static float functionalDollars {
		get { return preferences.totalDonationsDollars; }
	}

	public static bool internetDown {
		get { return Application.internetReachability == NetworkReachability.NotReachable; }
	}

	static string path {
		get { return Path.Combine(Application.persistentDataPath, "preferences.json"); }
	}

	/// <summary>Reads the preferences that Save wrote; with no file, the first-run defaults.</summary>
	public static void Load() {
		preferences = File.Exists(path) ? JsonUtility.FromJson<Preferences>(File.ReadAllText(path)) : new Preferences();
	}

	public static void Save() {
		File.WriteAllText(path, JsonUtility.ToJson(preferences));
	}
}
