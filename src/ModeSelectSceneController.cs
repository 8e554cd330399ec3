/*
 * Lets the user pick Cardboard or magic window mode, then waits for the device to be turned to
 * landscape right before starting the VR scene. SetHasCardboard stores the mode in
 * ApplicationController, logs it, and swaps the chooser for the matching mode panel. Update only
 * reacts after that choice has been made. Once triggered, it hides the UI and schedules the
 * orientation changes and the scene load one second apart. Escape returns to the list or the main
 * menu, depending on the primary activity.
 */
using UnityEngine;

public class ModeSelectSceneController : MonoBehaviour {

	public GameObject chooseMode;
	public GameObject cardboardMode;
	public GameObject magicWindowMode;
	public GameObject theCanvas;
	private bool hasChoosen = false;
	private bool looking = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
				if (this.hasChoosen && this.looking && Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
						Debug.Log ("start");
						// Cleared so the sequence is scheduled only once, even though the device
						// stays in landscape on later frames.
						looking = false;
						ApplicationController.orientation = Input.deviceOrientation;
						Screen.orientation = ScreenOrientation.LandscapeRight;

						this.chooseMode.SetActive (false);
						this.cardboardMode.SetActive (false);
						this.magicWindowMode.SetActive (false);
						this.theCanvas.SetActive (false);

						// Portrait at 1s, landscape at 2s, the next scene at 3s. Invoke calls
						// these methods by name, so renaming them breaks this sequence.
						Invoke ("toPortrait", 1);
						Invoke ("toLandscape", 2);
						Invoke ("startNextScene", 3);
				}

				if(Input.GetKey(KeyCode.Escape)) {
						this.Back ();
				}
		}

	public void toPortrait() {
		Screen.orientation = ScreenOrientation.Portrait;
	}

	public void toLandscape() {
		Screen.orientation = ScreenOrientation.LandscapeRight;
	}

	/// <summary>
	/// Any activity other than GARRAVIK_VIDEO goes to the tower loader.
	/// </summary>
	public void startNextScene() {
        if (ApplicationController.primaryVRActivity == ApplicationController.GARRAVIK_VIDEO) {
            Application.LoadLevel("GARRAVIKVideoScene");
        } else {
            Application.LoadLevel("GivingTowerLoaderScene");
        }
	}

	public void SetHasCardboard(bool hasCardboard) {
		this.hasChoosen = true;
		if (hasCardboard) {
			ApplicationController.VRMode = ApplicationController.CARDBOARD;

            GoogleAnalyticsV3.getInstance().LogEvent(new EventHitBuilder()
                .SetEventCategory("Interaction")
                .SetEventAction("3D Mode Select")
                .SetEventLabel("Cardboard")
            );

		} else {
			ApplicationController.VRMode = ApplicationController.MAGIC_WINDOW;


            GoogleAnalyticsV3.getInstance().LogEvent(new EventHitBuilder()
                .SetEventCategory("Interaction")
                .SetEventAction("3D Mode Select")
                .SetEventLabel("Magic Window")
            );
		}
		this.chooseMode.SetActive (false);
		if (hasCardboard) {
			this.cardboardMode.SetActive (true);
		} else {
			this.magicWindowMode.SetActive (true);
		}

	}

	public void Back() {
        if (ApplicationController.primaryVRActivity == ApplicationController.GARRAVIK_VIDEO) {
            Application.LoadLevel("GARRAVIKListScene");
        } else {
            Application.LoadLevel("MainMenuScene");
        }
	}
}
