/*
 * Shows one brick of a set, picked by a fraction. It is hidden on Start and becomes visible on the
 * first setPercent call.
 */
using UnityEngine;

public class GrowingBrick : MonoBehaviour {

	public GameObject[] bricks;
	private int currentBrick = -1;

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive (false);
	}
	
	public void setPercent(float amount) {
		// With 4 bricks, 0.5 rounds to 2, so only bricks[1] is shown; 0 shows none.
		int brick = Mathf.RoundToInt (amount * bricks.Length);
		this.gameObject.SetActive (true);
		if (brick != currentBrick) {
			this.currentBrick = brick;
			for (int i=0; i<=bricks.Length; i++) {
				if (i > 0) {
					if(currentBrick == i){
						this.bricks[i-1].SetActive(true);
					}else{
						this.bricks [i - 1].SetActive (false);
					}
				}
			}
		}
	}

}
