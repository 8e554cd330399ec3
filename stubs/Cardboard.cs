// Stand-in for the Cardboard SDK's main component: it keeps whether the VR (stereo) mode is on
// and prints each change. Nothing is rendered and no head is tracked.
using System;
using UnityEngine;

public class Cardboard : MonoBehaviour {
	static Cardboard sdk;
	bool vrModeEnabled = true;

	public static Cardboard SDK {
		get { return sdk ?? (sdk = new Cardboard()); }
	}

	public bool VRModeEnabled {
		get { return vrModeEnabled; }
		set {
			if (value != vrModeEnabled) {
				Console.WriteLine("Cardboard VR mode: " + (value ? "on" : "off"));
			}
			vrModeEnabled = value;
		}
	}
}
