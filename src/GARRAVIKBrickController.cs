/*
 * On gaze entering, passes this brick and its video to the tower.
 */
using UnityEngine;

public class GARRAVIKBrickController : MonoBehaviour {

	public GivingTower towerController;
	public string targetVideo;

	void OnMouseEnter() {
		towerController.showGarraVikAR(gameObject, targetVideo);
	}
}
