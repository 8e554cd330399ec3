using System.Collections.Generic;

public static class Configuration {

	// The GARRAVIK videos, in the order that they stand up the tower.
	public static string[] videoOrder = { "GARRAVIK 1", "GARRAVIK 2", "GARRAVIK 3", "GARRAVIK 4" };

	// Each video's height on the tower, in feet, below its top at 1000 m.
	public static Dictionary<string, float> videoHeights = new Dictionary<string, float> {
		{ "GARRAVIK 1", 200 },
		{ "GARRAVIK 2", 800 },
		{ "GARRAVIK 3", 1600 },
		{ "GARRAVIK 4", 2600 }
	};

	// Set the real donation page here.
	public static string donateURL = "https://example.org/donate";
}
