using UnityEngine;

public class BuildingAR : MonoBehaviour {

	// Its Text shows the tower's height, donations and dollars raised.
	public GameObject heightText;

	/// <summary>
	/// Moves the element to the top of the tower at that height in metres, keeping its x and z.
	/// </summary>
	public void SetHeight(float height) {
		Vector3 v = transform.position;
		v.y = height;
		transform.position = v;
	}
}
