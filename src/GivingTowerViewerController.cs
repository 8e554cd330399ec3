/*
 * Runs a panorama viewer that moves a camera rig between the viewpoints in targetPoints and a
 * separate cloud view. Each move runs as a coroutine. The fader overlay fades in, then
 * updateViewPosition moves the rig, puts the level's material on both view spheres and saves the
 * height. The elevator buttons are then reset and the overlay fades back out. The shared locked
 * flag is true while a fade runs, and GoHome and GoCloud check it. Each frame, updateElevatorPanel
 * shows one floor button per viewpoint below ApplicationController.functionalHeight, and ambient
 * volumes follow the viewpoint's height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


using System;

public class GivingTowerViewerController : MonoBehaviour
{
	public Cardboard cardboard;
	/// <summary>
	/// Index order matters: index 0 pairs with button1 and level1Mat, index 4 with button5 and
	/// level5Mat.
	/// </summary>
	public Transform[] targetPoints;
	public Transform cloudView;

	public GameObject viewSphere;
	public GameObject viewRotation;

	public GameObject elevatorPanel;

	public GameObject button1, button2, button3, button4, button5;
	public GameObject homeButton, cloudButton;


	public Material level1Mat;
	public Material level2Mat;
	public Material level3Mat;
	public Material level4Mat;
	public Material level5Mat;
	public Material levelCloudMat;


	public GameObject sphereLeft, sphereRight;

	public GameObject spinner;

	/// <summary>
	/// Index of the current viewpoint, or -1 while the cloud view is shown.
	/// </summary>
	public int currentIndex = 0;
	public RawImage fader;
	/// <summary>
	/// True from the start of a fade coroutine until its final fade finishes.
	/// </summary>
	public bool locked = false;
	bool viewingCloud = false;

	float duration = 2.0f;
	Color startColor = Color.black;
	Color endColor = Color.white;

	float start;
	bool triggered = false;

	Button targetButton;


	public AudioSource soundCityLow;
	public AudioSource soundCityMedium;
	public AudioSource soundWindHigh;

	bool timedTouchForMW = true;

	/// <summary>
	/// Starts at a value no real count can equal, so the first updateElevatorPanel call always lays
	/// out the panel.
	/// </summary>
	int oldButtonCount = -100;
    
     public GameObject[] easterEggs;
     

	void Start()
	{
	    float closest = 10000;
	    // In LandscapeRight the Cardboard rig is turned 180 degrees about the vertical axis.
	    if (Screen.orientation == ScreenOrientation.LandscapeRight){
	    	Vector3 eulers = cardboard.transform.rotation.eulerAngles;
	    	eulers.y += 180;
	    	cardboard.transform.rotation = Quaternion.Euler(eulers);
	    }
	    
		// Picks the viewpoint whose height is nearest the saved lastPosition. For example, with
		// points at y 0, 100 and 200 and a saved 120, index 1 wins. With no target points,
		// currentIndex stays at its initial value.
		for (int i = 0; i < targetPoints.Length; i++){
			float height = Math.Abs(targetPoints[i].position.y - ApplicationController.preferences.lastPosition);
			if (height < closest){
				closest = height;
				currentIndex = i;
			}
		}
        
        updateEasterEggs();
        

		// The opening fade moves to the chosen viewpoint before it reveals the scene.
		StartCoroutine (FadeIn (fader, 2.0f, Color.white, Color.clear, currentIndex));
        
        
	}

    void Update(){
    	updateElevatorPanel();
    	
    }
    
    /// <summary>
    /// Eggs are hidden only at index 0, so they also show in the cloud view (-1).
    /// </summary>
    void updateEasterEggs(){
        for (int i = 0; i < easterEggs.Length; i++){
            if (currentIndex == 0){
                //at ground level
                easterEggs[i].SetActive(false);
            } else {
                easterEggs[i].SetActive(true);
            }
        }
    }


	void updateViewPosition(int index) {
        currentIndex = index;
		Transform bottomPosition;
		// -1 selects cloudView; any other index must be valid for targetPoints.
		if (index != -1){
			bottomPosition = targetPoints[index];
		} else {
			bottomPosition = cloudView;
		}
		gameObject.transform.position = bottomPosition.transform.position;
		viewRotation.transform.rotation = bottomPosition.transform.rotation;

		// Saving the height, not the index, is what lets Start later find the nearest viewpoint
		// again.
		ApplicationController.preferences.lastPosition = bottomPosition.position.y;
		ApplicationController.Save ();

		viewSphere.SetActive (true);

		// Index 0 and any index not listed below keep level1Mat.
		Material targetMat = level1Mat;

		switch(index){
			
		case 1:
			targetMat = level2Mat;
			break;

		case 2:
			targetMat = level3Mat;
			break;

		case 3:
			targetMat = level4Mat;
			break;

		case 4:
			targetMat = level5Mat;
			break;

		case -1:
			targetMat = levelCloudMat;
			break;
		}


		sphereLeft.GetComponent<Renderer> ().material = targetMat;
		sphereRight.GetComponent<Renderer> ().material = targetMat;

		updateEasterEggs();
	}

	private void setVolumeFor (float alt){
		soundCityLow.volume = getCityLowVolumeForAlt (alt);
		soundCityMedium.volume = getCityMediumVolumeForAlt (alt);
		soundWindHigh.volume = getWindVolumeForAlt (alt);
	}

	/// <summary>
	/// Full volume below 50, fading linearly to silence at 500. For example, altitude 275 gives 1 -
	/// 225/450 = 0.5.
	/// </summary>
	private float getCityLowVolumeForAlt(float alt){
		float result = 0;
		if (alt < 50) {
			result = 1.0f;
		} else if (alt < 500) {
			result = 1 - (alt - 50) / 450;
		} else {
			result = 0;
		}
		if (result < 0) {
			return 0;
		} else if (result > 1) {
			return 1;
		}
		return result;
	}
	/// <summary>
	/// 0.2 below 50, then rises from 0 at 50 to full at 300, holds to 700 and fades to silence at
	/// 1000. Altitude 275 gives 225/250 = 0.9.
	/// </summary>
	private float getCityMediumVolumeForAlt(float alt){
		float result = 0;
		if (alt < 50) {
			result = 0.2f;
		} else if (alt < 300) {
			result = (alt - 50) / 250;
		} else if (alt < 700) {
			result = 1;
		} else {
			result = 1 - (alt - 700) / 300;
		}
		if (result < 0) {
			return 0;
		} else if (result > 1) {
			return 1;
		}
		return result;
	}
	/// <summary>
	/// Silent below 50, rising linearly to full at 600. Altitude 275 gives 225/550, about 0.41.
	/// </summary>
	private float getWindVolumeForAlt(float alt){
		float result = 0;
		if (alt < 50) {
			result = 0;
		} else if (alt < 600) {
			result = (alt - 50) / 550;
		} else {
			result = 1;
		}
		if (result < 0) {
			return 0;
		} else if (result > 1) {
			return 1;
		}
		return result;
	}

	/// <summary>
	/// Skips the transition when the viewer is already at the requested index.
	/// </summary>
	public void moveToIfNotThere(int index){
		
		if (index != currentIndex) {
			moveTo(index);
		}
	}

	/// <summary>
	/// -100 goes home, -1 goes to the cloud view, 0 to Length-1 moves to a floor, and any other
	/// value is ignored.
	/// </summary>
	public void moveTo(int index) {
		if (index == -100) {
			GoHome ();
		} else if (index == -1) {
			StartCoroutine (Fade (fader, 1.0f, Color.clear, Color.white, index));
		}
		else if (index >= 0 && index <= targetPoints.Length - 1) {					
			StartCoroutine (Fade (fader, 1.0f, Color.clear, Color.white, index));			
		} 
	}

	public void GoHome()
	{
		if (locked == false) {
			StartCoroutine (FadeToMM (fader, 2.0f, Color.clear, Color.white, 0));
		}
	}

	public void GoCloud(){
		if (locked == false) {
			viewingCloud = true;
			moveTo (-1);

		}
	}

	/// <summary>
	/// Runs the fader from startColor to endColor, does the move while the screen is covered, then
	/// reverses the fade. The caller passes Color.clear to Color.white.
	/// </summary>
	IEnumerator Fade(RawImage mat, float duration, Color startColor, Color endColor, int targetIndex){
		locked = true;
		float start = Time.time;
		float elapsed = 0.0f;

		mat.color = startColor;


		while (elapsed < duration) {
			elapsed = (Time.time - start);
			// Clamping stops the last frame's Lerp from overshooting when elapsed passes duration.
			float normalisedTime = Mathf.Clamp (elapsed / duration, 0.0f, 1.0f);

			mat.color = Color.Lerp (startColor, endColor, normalisedTime);
			yield return null;
		}

		mat.color = endColor;

		// The move happens only once the overlay is fully opaque, so the jump is hidden.
		updateViewPosition (targetIndex);
		// Volumes are set from the rig's new height, so they change behind the opaque overlay.
		setVolumeFor (gameObject.transform.position.y);

		// Each button is reset before the target's button is marked current, so exactly one is
		// marked.
		button1.GetComponent<ElevatorButton> ().Reset ();
		button2.GetComponent<ElevatorButton> ().Reset ();
		button3.GetComponent<ElevatorButton> ().Reset ();
		button4.GetComponent<ElevatorButton> ().Reset ();
		button5.GetComponent<ElevatorButton> ().Reset ();
		homeButton.GetComponent<ElevatorButton> ().Reset ();
		cloudButton.GetComponent<ElevatorButton> ().Reset ();

		switch (targetIndex) {
		case 0:
			button1.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case 1:
			button2.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case 2:
			button3.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case 3:
			button4.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case 4:
			button5.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case -1:
			cloudButton.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		}

		start = Time.time;
		elapsed = 0.0f;

		while (elapsed < duration) {
			elapsed = (Time.time - start);
			float normalisedTime = Mathf.Clamp (elapsed / duration, 0.0f, 1.0f);

			mat.color = Color.Lerp (endColor, startColor, normalisedTime);
			yield return null;
		}

		// locked clears only after the fade-back, so home and cloud requests are refused during
		// the whole transition.
		mat.color = startColor;
		locked = false;			

		button1.GetComponent<ElevatorButton> ().UnFreeze ();
		button2.GetComponent<ElevatorButton> ().UnFreeze ();
		button3.GetComponent<ElevatorButton> ().UnFreeze ();
		button4.GetComponent<ElevatorButton> ().UnFreeze ();
		button5.GetComponent<ElevatorButton> ().UnFreeze ();
		homeButton.GetComponent<ElevatorButton> ().UnFreeze ();
		cloudButton.GetComponent<ElevatorButton> ().UnFreeze ();


		// The current floor's button is frozen again after all buttons were unfrozen.
		switch (targetIndex) {
		case 0:
			button1.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case 1:
			button2.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case 2:
			button3.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case 3:
			button4.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case 4:
			button5.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case -1:
			cloudButton.GetComponent<ElevatorButton> ().Freeze ();
			break;
		}

	}

	/// <summary>
	/// Opening transition: the move happens first, then the overlay clears and the ambient sound
	/// fades up.
	/// </summary>
	IEnumerator FadeIn(RawImage mat, float duration, Color startColor, Color endColor, int targetIndex){
		locked = true;
		float start = Time.time;
		float elapsed = 0.0f;

		mat.color = startColor;

		updateViewPosition (targetIndex);
		button1.GetComponent<ElevatorButton> ().Reset ();
		button2.GetComponent<ElevatorButton> ().Reset ();
		button3.GetComponent<ElevatorButton> ().Reset ();
		button4.GetComponent<ElevatorButton> ().Reset ();
		button5.GetComponent<ElevatorButton> ().Reset ();
		homeButton.GetComponent<ElevatorButton> ().Reset ();
		cloudButton.GetComponent<ElevatorButton> ().Reset ();

		switch (targetIndex) {
		case 0:
			button1.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case 1:
			button2.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case 2:
			button3.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case 3:
			button4.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case 4:
			button5.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		case -1:
			cloudButton.GetComponent<ElevatorButton> ().SetCurrent ();
			break;
		}

		start = Time.time;
		elapsed = 0.0f;

		// Sets the target volumes for the real height and stores them, so the loop can ramp each
		// one up from 0.
		setVolumeFor (gameObject.transform.position.y);
		float sCL = soundCityLow.volume;
		float sCM = soundCityMedium.volume;
		float sWH = soundWindHigh.volume;


		while (elapsed < duration) {
			elapsed = (Time.time - start);
			float normalisedTime = Mathf.Clamp (elapsed / duration, 0.0f, 1.0f);

			mat.color = Color.Lerp (startColor, endColor, normalisedTime);
			setVolumeFor (gameObject.transform.position.y + Mathf.Lerp (-1000, 0, normalisedTime));

			// These assignments come after setVolumeFor in the same frame, so their linear ramp
			// sets the final volume.
			soundCityLow.volume = Mathf.Lerp (0, sCL, normalisedTime);
			soundCityMedium.volume = Mathf.Lerp (0, sCM, normalisedTime);
			soundWindHigh.volume = Mathf.Lerp (0, sWH, normalisedTime);

			yield return null;
		}

		mat.color = endColor;
		locked = false;			

		button1.GetComponent<ElevatorButton> ().UnFreeze ();
		button2.GetComponent<ElevatorButton> ().UnFreeze ();
		button3.GetComponent<ElevatorButton> ().UnFreeze ();
		button4.GetComponent<ElevatorButton> ().UnFreeze ();
		button5.GetComponent<ElevatorButton> ().UnFreeze ();
		homeButton.GetComponent<ElevatorButton> ().UnFreeze ();
		cloudButton.GetComponent<ElevatorButton> ().UnFreeze ();


		switch (targetIndex) {
		case 0:
			button1.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case 1:
			button2.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case 2:
			button3.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case 3:
			button4.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case 4:
			button5.GetComponent<ElevatorButton> ().Freeze ();
			break;
		case -1:
			cloudButton.GetComponent<ElevatorButton> ().Freeze ();
			break;
		}

	}

	public void GoToGARRAVIKVideo()
	{
		// Fades to black over 2 seconds, then loads GARRAVIKVideoScene.
		StartCoroutine (FadeToGARRAVIK (fader, 2.0f, Color.clear, Color.black, 0));
	}

	IEnumerator FadeToGARRAVIK(RawImage mat, float duration, Color startColor, Color endColor, int targetIndex){
		locked = true;
		float start = Time.time;
		float elapsed = 0.0f;

		mat.color = startColor;


		while (elapsed < duration) {
			elapsed = (Time.time - start);
			float normalisedTime = Mathf.Clamp (elapsed / duration, 0.0f, 1.0f);

			mat.color = Color.Lerp (startColor, endColor, normalisedTime);
			yield return null;
		}

		mat.color = endColor;

		Application.LoadLevel ("GARRAVIKVideoScene");
	}

	/// <summary>
	/// Leaves locked true, because the scene is replaced when the fade ends.
	/// </summary>
	IEnumerator FadeToMM(RawImage mat, float duration, Color startColor, Color endColor, int targetIndex){
		locked = true;
		float start = Time.time;
		float elapsed = 0.0f;

		mat.color = startColor;


		while (elapsed < duration) {
			elapsed = (Time.time - start);
			float normalisedTime = Mathf.Clamp (elapsed / duration, 0.0f, 1.0f);

			mat.color = Color.Lerp (startColor, endColor, normalisedTime);
			yield return null;
		}

		mat.color = endColor;

		Application.LoadLevel ("MainMenuScene");
	}




    void updateElevatorPanel(){
    	int buttonCount = 0;
		for (int i = 0; i < targetPoints.Length; i++){
			// Dividing by 3.28084 turns a value in feet into metres before it is compared with the
			// viewpoint heights.
			if (targetPoints[i].position.y <= ApplicationController.functionalHeight / 3.28084){
				buttonCount ++;
			}
		}

		// The panel is rebuilt only when the count changes, not every frame.
		if (oldButtonCount != buttonCount) {
			oldButtonCount = buttonCount;

            RectTransform panelRect;
            panelRect = elevatorPanel.GetComponent<RectTransform>();

			// The panel's top edge moves down as buttons are hidden. For example, three reachable
			// viewpoints give buttons 1 to 3 and offsetMax.y of -150. A count of 0 still shows
			// button1.
			switch (buttonCount) {
			case 0:
			case 1:
				button1.SetActive (true);
				button2.SetActive (false);
				button3.SetActive (false);
				button4.SetActive (false);
				button5.SetActive (false);
                elevatorPanel.GetComponent<RectTransform>().offsetMax = new Vector2(panelRect.offsetMax.x, -287);
				break;
			case 2:
				button1.SetActive (true);
				button2.SetActive (true);
				button3.SetActive (false);
				button4.SetActive (false);
				button5.SetActive (false);
                elevatorPanel.GetComponent<RectTransform>().offsetMax = new Vector2(panelRect.offsetMax.x, -220);
				break;
			case 3:
				button1.SetActive (true);
				button2.SetActive (true);
				button3.SetActive (true);
				button4.SetActive (false);
				button5.SetActive (false);
                elevatorPanel.GetComponent<RectTransform>().offsetMax = new Vector2(panelRect.offsetMax.x, -150);
				break;
			case 4:
				button1.SetActive (true);
				button2.SetActive (true);
				button3.SetActive (true);
				button4.SetActive (true);
				button5.SetActive (false);
                elevatorPanel.GetComponent<RectTransform>().offsetMax = new Vector2(panelRect.offsetMax.x, -79);
				break;
			case 5:
				button1.SetActive (true);
				button2.SetActive (true);
				button3.SetActive (true);
				button4.SetActive (true);
				button5.SetActive (true);
                elevatorPanel.GetComponent<RectTransform>().offsetMax = new Vector2(panelRect.offsetMax.x, 0);
				break;
			}
		}
    }
    
    
    
}
