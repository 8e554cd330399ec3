/*
 * Shows a loading screen for the tower scene: it applies orientation and VR layout and keeps a
 * text about the tower's height current. Two seconds in, it starts loading the scene in the
 * background. Once loading reaches its ready point, an image fades from clear to white over two
 * seconds, and only then may the new scene activate. The spinner shows load progress each frame
 * and stays at zero until loading begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GivingTowerLoaderSceneController : MonoBehaviour {

	/// <summary>
	/// Null until StartLoadScene runs; Update shows zero progress while it is null.
	/// </summary>
	AsyncOperation async;
	public string sceneName = "GivingTowerScene";
	public GameObject text;
	public GameObject spinner;
	public GameObject imageCanvas;
	public GameObject logoCanvas;
	public GameObject textCanvas;

	public RawImage mat;
	private float spinnerRotation;

	void Start()
	{
		if(ApplicationController.orientation == DeviceOrientation.LandscapeRight)
		{
			Screen.orientation =ScreenOrientation.LandscapeRight;
		}
		else
		{
			Screen.orientation =ScreenOrientation.LandscapeLeft;
		}

		// VR mode is on for every mode except MAGIC_WINDOW.
		Cardboard.SDK.VRModeEnabled = (ApplicationController.VRMode == ApplicationController.MAGIC_WINDOW)?false:true;

		if (Cardboard.SDK.VRModeEnabled)
		{
			// In VR mode the logo and text canvases shrink to 0.85 scale, and the image canvas
			// grows to 3 and is raised.
			Vector2 scale = logoCanvas.transform.localScale;
			scale.y = scale.x = .85f;
			logoCanvas.transform.localScale = scale; 
			textCanvas.transform.localScale = scale; 
			scale = imageCanvas.transform.localScale;
			scale.y = scale.x = 3;
			imageCanvas.transform.localScale = scale;
			Vector3 v = imageCanvas.transform.position;
			v.y = 436;
			imageCanvas.transform.position = v;
		}

		// Loading starts two seconds after Start, so this screen stays up at least that long.
		Invoke("StartLoadScene", 2f);
		updateText();
	}

	void updateText()
	{

		// Height is shown in feet and in meters (feet / 3.28084), each rounded and with thousands
		// separators.
		string t ="The QualeVia Giving Tower is currently " + string.Format("{0:n0}", Mathf.Round(ApplicationController.functionalHeight)) + "ft (" + string.Format("{0:n0}", Mathf.Round(ApplicationController.functionalHeight / 3.28084f)) + "m) tall and\n is made up of " +
			string.Format("{0:n0}", Mathf.Round(ApplicationController.functionalDonations)) + " donations. ";

		// A comparison sentence is chosen by the first threshold, in feet, that the height falls
		// under; 500 ft falls under 617 and gets the third sentence. A height of exactly 0 adds
		// nothing, and a negative height gets the first sentence.
		if (ApplicationController.functionalHeight == 0)
		{
			t += "";
		}
		else if (ApplicationController.functionalHeight < 305)
		{
			t+= "It‘s gaining on the Statue of Liberty.";
		}
		else if (ApplicationController.functionalHeight < 456)
		{
			t+= "That‘s taller than the Statue of Liberty and it‘s gaining on the Great Pyramid of Giza.";
		}
		else if (ApplicationController.functionalHeight < 617)
		{
			t+= "That‘s taller than the Great Pyramid of Giza and it‘s gaining on the AT&T Building.";
		}
		else if (ApplicationController.functionalHeight < 921)
		{
			t+= "That‘s taller than the AT&T Building and it‘s gaining on the Bank of America Plaza.";
		}
		else if (ApplicationController.functionalHeight < 986)
		{
			t+= "That‘s taller than the Bank of America Plaza and it‘s gaining on the Eiffel Tower.";
		}
		else if (ApplicationController.functionalHeight < 1053)
		{
			t+= "That‘s taller than the Eiffel Tower and it‘s gaining on the Burj Al Arab.";
		}
		else if (ApplicationController.functionalHeight < 1092)
		{
			t+= "That‘s taller than the Burj Al Arab and it‘s gaining on the Tokyo Tower.";
		}
		else if (ApplicationController.functionalHeight < 1506)
		{
			t+= "That‘s taller than the Tokyo Tower and it‘s gaining on the John Hancock Center.";
		}
		else if (ApplicationController.functionalHeight < 1670)
		{
			t+= "That‘s taller than the John Hancock Center and it‘s gaining on the Taipei 101.";
		}
		else if (ApplicationController.functionalHeight < 1729)
		{
			t+= "That‘s taller than the Taipei 101 and it‘s gaining on the Willis Tower.";
		}
		else if (ApplicationController.functionalHeight < 1794)
		{
			t+= "That‘s taller than the Willis Tower and it‘s gaining on the Freedom Tower.";
		}
		else if (ApplicationController.functionalHeight < 1814)
		{
			t+= "That‘s taller than the Freedom Tower and it‘s gaining on the CN Tower.";
		}
		else if (ApplicationController.functionalHeight < 2723)
		{
			t+= "That‘s taller than the CN Tower and it‘s gaining on the Burj Khalifa.";
		}
		else if (ApplicationController.functionalHeight>= 2723)
		{
			t+= "That‘s taller than the Burj Khalifa.";
		}
		text.GetComponent<Text>().text = t;
	}

	void StartLoadScene()
	{
		StartCoroutine(LoadScene()); 
	}

	IEnumerator LoadScene()
	{
		if (sceneName == string.Empty) 
		{
			yield break;
		}
		async = Application.LoadLevelAsync(sceneName); 

		// While activation is held back, Unity stops progress at 0.9 and isDone stays false, so
		// the loop below exits on the 0.9 check.
		async.allowSceneActivation = false; 
		Debug.Log("start loading"); 

		while (!async.isDone) 
		{
			if (async.progress >= 0.9f)
			{
				break;
			}
			yield return null;
		}

		// Fades the image from clear to white over two seconds; the color is clamped and set to
		// white at the end so the last frame is exact.
		float duration  = 2f;

		Color startColor = Color.clear;
		Color endColor = Color.white;

		float start = Time.time; 
		float elapsed = 0.0f; 

		mat.color = startColor;

		start = Time.time;
		elapsed = 0.0f; 
		while (elapsed < duration)
		{
			elapsed = Time.time - start;
			float normalisedTime = Mathf.Clamp(elapsed / duration, 0.0f, 1.0f); 
			mat.color = Color.Lerp(startColor, endColor, normalisedTime); 

			yield return null;
		}
		mat.color = endColor;

		// VR mode is applied again just before the new scene activates.
		Cardboard.SDK.VRModeEnabled = (ApplicationController.VRMode == ApplicationController.MAGIC_WINDOW)?false:true;

		// Allowing activation lets the loaded scene replace this one, and the yield waits for that
		// to finish.
		async.allowSceneActivation = true; 

		yield return async;


	}


	void Update()
	{
		if (async != null)
		{
			spinner.GetComponent<LogoLoader>().SetAmount(async.progress);
		}
		else
		{
			spinner.GetComponent<LogoLoader>().SetAmount(0);
		}


		Vector3 v = spinner.transform.position;
		v.y = (Screen.height/4)*-1;


		// The text is rebuilt every frame so it follows changes to the shared height and donation
		// values.
		updateText();
	}





	public void Back()
	{
		// Loads the main menu synchronously and leaves this scene.
		Application.LoadLevel ("MainMenuScene");
	}

	/// <summary>
	/// The same fade as in LoadScene, with the image, duration and colors passed in.
	/// </summary>
	IEnumerator FadeIn( RawImage mat, float duration, Color startColor, Color endColor, int targetIndex)
	{
		float start = Time.time;
		float elapsed = 0.0f;

		mat.color = startColor;

		start = Time.time;
		elapsed = 0.0f;
		while (elapsed < duration)
		{
			elapsed = Time.time - start;
			float normalisedTime = Mathf.Clamp(elapsed / duration, 0.0f, 1.0f);
			mat.color = Color.Lerp(startColor, endColor, normalisedTime);

			yield return null;
		}
		mat.color = endColor;
	}

}
