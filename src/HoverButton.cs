/*
 * Gaze button: hovering for 5 seconds darkens the label from white to black, then triggers a
 * click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HoverButton : MonoBehaviour {

	float start;
	bool triggered = false;

	Button button;

	float duration = 5.0f;
	Color startColor = Color.white;
	Color endColor = Color.black;

	public EventSystem eventSystem;

	
	void Start(){
		button = gameObject.GetComponents<Button>()[0];
	}

	void OnMouseEnter(){
		start = Time.time;
		triggered = false;

		button.GetComponentInChildren<Text>().color = startColor;
		Debug.Log("OnMouseEnter");
	}

	void OnMouseExit(){
		triggered = false;
		button.GetComponentInChildren<Text>().color = startColor;
		Debug.Log("OnMouseExit");
	}

	void OnMouseOver(){
		Debug.Log("OnMouseOver");
		// triggered stops a second click until the pointer leaves and enters again.
		if (!triggered) {

			float elapsed = Time.time - start;
			float normalisedTime = Mathf.Clamp(elapsed / duration, 0.0f, 1.0f);

			button.GetComponentInChildren<Text>().color = Color.Lerp(startColor, endColor, normalisedTime);

			if (elapsed > duration){
				triggered = true;
				// A synthetic pointer event makes the button run its click handlers.
				button.OnPointerClick(new PointerEventData(eventSystem));
				
				button.GetComponentInChildren<Text>().color = startColor;
			}
		}
	}
}
