/*
 * Drives the main menu. On Start it forces portrait, enables the garravik button when preferences
 * mark it unlocked, and checks the internet state. Scene changes are blocked while the internet is
 * down. The Giving Tower choice records the activity and goes through mode selection first. Donate
 * logs an analytics event before opening the donate link.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuSceneController : MonoBehaviour {

    public Button garravikButton;
    public Text garravikButtonText;

	// Use this for initialization
	void Start () {
        Screen.orientation = ScreenOrientation.Portrait;

        if(ApplicationController.preferences.garravikUnlocked) {
            this.garravikButton.interactable = true;
            this.garravikButtonText.color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
        }

        this.internetDownAlert();
	}


    /// <summary>
    /// Returns true when offline, so ChangeLevel can skip loading a scene.
    /// </summary>
    private bool internetDownAlert() {
        if (ApplicationController.internetDown) {
            MobileNativeMessage message = new MobileNativeMessage("Error", "An internet connection is required to use this application.");
            return true;
        }
        return false;
    }

	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChangeLevel(string levelName) {
        if(!this.internetDownAlert()) {

            if(string.Equals(levelName, "GivingTowerScene")) {
                ApplicationController.primaryVRActivity = ApplicationController.GIVING_TOWER;
                Application.LoadLevel("ModeSelectScene");
            } else {
                Application.LoadLevel(levelName);
            }
        }
    }

    public void Donate() {

        GoogleAnalyticsV3.getInstance().LogEvent(new EventHitBuilder()
            .SetEventCategory("Exit Link")
            .SetEventAction("Donate")
            .SetEventLabel(Configuration.donateURL)
        );

        Application.OpenURL(Configuration.donateURL);
    }

}
