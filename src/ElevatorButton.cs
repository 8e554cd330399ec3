using UnityEngine;
using UnityEngine.UI;

public class ElevatorButton : MonoBehaviour {

	// The colour of the floor that the viewer is on.
	Color currentColor = new Color(0.6f, 0.6f, 0.6f, 1.0f);

	public void Freeze() {
		GetComponent<Button>().interactable = false;
	}

	public void UnFreeze() {
		GetComponent<Button>().interactable = true;
	}

	public void SetCurrent() {
		GetComponentInChildren<Text>().color = currentColor;
	}

	public void Reset() {
		GetComponentInChildren<Text>().color = Color.white;
	}
}
