using UnityEngine;
using UnityEngine.UI;

public class GAScreenView : MonoBehaviour {

	public string screenName = "unknown";

	public void Start() {
		// The Unity3D Sample shows the simple approach of calling LogScreen when the scene loads.
		// Since Unity scenes can be quite large, most developers will likely opt to call
		// LogScreen when the user has "switched screens" within the current scene.

		GoogleAnalyticsV3.getInstance().LogScreen(new AppViewHitBuilder().SetScreenName(screenName));
	}
}
