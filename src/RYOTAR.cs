/*
 * PointerEnter hands over to the viewer's GoToGARRAVIKVideo.
 */
using UnityEngine;

public class RYOTAR : MonoBehaviour {

	public string targetVideo;
	public GivingTowerViewerController viewer;

	public void PointerEnter() {
		viewer.GoToGARRAVIKVideo();
	}
}
