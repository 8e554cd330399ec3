/*
 * Applies the saved landscape orientation and Cardboard VR mode when the tower scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GivingTowerSceneController : MonoBehaviour {


	// Use this for initialization
	void Start () {
		if(ApplicationController.orientation == DeviceOrientation.LandscapeRight)
		{
			Screen.orientation =ScreenOrientation.LandscapeRight;
		}
		else
		{
			Screen.orientation =ScreenOrientation.LandscapeLeft;
		}

		Cardboard.SDK.VRModeEnabled = (ApplicationController.VRMode == ApplicationController.MAGIC_WINDOW)?false:true;

	}
	
	// Update is called once per frame
	void Update () {
	
		// While Escape is held, which on Android includes the back button, it returns to the main
		// menu.
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenuScene");
		}
	}




}
