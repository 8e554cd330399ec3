/*
 * Builds a spiral tower of brick levels once at start. Each frame it then shows as many levels as
 * the current height allows, turns each level by its distance from the viewer, and refreshes the
 * height and donation text. updateTower fills levels and levelsInner in matching order, and Update
 * depends on that layout. Heights arrive in feet and are converted to meters, with one level per 6
 * units. The "post" and "pre" states override the height with the full and minimum tower.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class GivingTower : MonoBehaviour {

	/// <summary>
	/// Slow clock for the level sway; it advances at one tenth of real time, so the sine term in
	/// Update completes a cycle in about 63 seconds.
	/// </summary>
	private float timepast =0;
	private float towerheight = 1000f;
	private float spin = 3f;
	public GameObject blockPrefab;
	public GameObject garravikBlockPrefab;
	public BuildingAR ARElement;
	public GameObject towerViewer;

	private float levelShift = 15f;

	private float length = 30;
	private float width = 1.4f;
	private float height = 6;

	private float Ox = .6f;
	private float Oy = .2f;


	/// <summary>
	/// For each level, index 0 is the level object and indices 1 to 5 are its slices; levelsInner
	/// holds the five bricks, so slice i of level j pairs with levelsInner[j][i-1].
	/// </summary>
	private List<List<GameObject>> levels = new List<List<GameObject>>();
	private List<List<GameObject>> levelsInner = new List<List<GameObject>>();

	public GameObject growingBrick;
	private float shiftUp = 4.52f;

	public GameObject garravikAr;

	public float rotationY = 90f;

	// Use this for initialization
	void Start () {
		updateTower();
	}

	// Update is called once per frame
	void Update () {
		timepast += Time.deltaTime/10f;

		// While the state is unknown nothing is updated, not even the text.
		if (ApplicationController.preferences.state == "unknown") {
			return;
		}
		float functionalHeightDisplay = ApplicationController.functionalHeight;





		ARElement.heightText.GetComponent<Text>().text = "Height: " + string.Format("{0:n0}", Mathf.Round(ApplicationController.functionalHeight)) + " ft" +
			"\nDonations: "+  string.Format("{0:n0}", Mathf.Round(ApplicationController.functionalDonations))+
			"\nTotal Raised: $" +  string.Format("{0:n0}", Mathf.Round(ApplicationController.functionalDollars));
		if (ApplicationController.preferences.state == "post")
		{
			// Full height is 1000 m expressed in feet, which the conversion below turns back into
			// about 1000.
			functionalHeightDisplay = 1000 * 3.2808399f;
		}
		else if (ApplicationController.preferences.state == "pre")
		{
			functionalHeightDisplay = 0;
		}


		functionalHeightDisplay = functionalHeightDisplay / 3.28084f;

		if (functionalHeightDisplay > 1000)
		{
			functionalHeightDisplay = 1000;
		}
		// A zero or negative height, including the "pre" state, still shows one full level (6 / 6
		// = 1).
		if (functionalHeightDisplay<=0)
		{
			functionalHeightDisplay = height;
		}


		ARElement.SetHeight(functionalHeightDisplay);

		int i;
		growingBrick.SetActive(false);
		Vector3 targetScale;

		float extra =0;
		if (towerViewer.GetComponent<GivingTowerViewerController>().currentIndex == 1)
		{
			extra = -45;
		}



		for(int j=0;j<levels.Count;j++)
		{
			GameObject l = levels[j][0];


			// Rotation Speed
			float targRotY = 0;


			// Check for above viewport when on the ground

			float bar = 20;
			// Levels within 20 units above or below the viewer face straight at rotationY; levels
			// farther away blend toward a spiraling, swaying angle.
			if (l.transform.position.y < towerViewer.transform.position.y + bar && l.transform.position.y > towerViewer.transform.position.y -bar)
			{
				targRotY = rotationY;
			}
			else
			{

				float spinFraction =0;
				if (l.transform.position.y > towerViewer.transform.position.y + bar)
				{
					// The blend fraction grows with distance beyond the band and reaches 1 at 100
					// units; a level 70 units above the viewer gets (70 - 20) / 100 = 0.5. Below
					// the band the divisor is -100, so the fraction stays positive.
					spinFraction = (l.transform.position.y - (towerViewer.transform.position.y + bar)) / 100;

				}
				else
				{
					spinFraction = (l.transform.position.y - (towerViewer.transform.position.y -bar)) / -100;
				}
				targRotY = Mathf.Lerp(rotationY, rotationY + (spin*j) + Mathf.Sin(timepast + (j/10f)) * 72,spinFraction);

			}

			l.transform.rotation = Quaternion.Euler(new Vector3(0,targRotY+extra,0));




			// Setting individual brick heights
			if (j < (Mathf.Floor(functionalHeightDisplay/height)))
			{
				// Levels wholly below the height show all five slices at normal scale.
				l.SetActive(true);
				i = 1;
				while(i<levels[j].Count)
				{
					levels[j][i].SetActive(true);

					targetScale = levels[j][i].transform.localScale;
					targetScale.y = 1;
					levels[j][i].transform.localScale = targetScale;

					i++;
				}
			}
			else if (j < Mathf.Ceil(functionalHeightDisplay/height))
			{
				l.SetActive(true);

				// Filled fraction of the top level; with height 100, floor(100 / 6) = 16 full
				// levels, level 16 is partial and p = 4 / 6 ≈ 0.67.
				float p =(functionalHeightDisplay % height) / height;



				i = 1;
				while(i<levels[j].Count)
				{
					targetScale = levels[j][i].transform.localScale;


					targetScale.y = 1;

					// Slice i covers the range (i-1)/5 to i/5; with p ≈ 0.67, slices 1 to 3 show,
					// slice 4 is replaced by the growing brick and slice 5 is hidden.
					if (i/5f < p)
					{
						levels[j][i].SetActive(true);
					}
					else if ((i-1)/5f < p)
					{
						levels[j][i].SetActive(false);
						growingBrick.SetActive(false);

						// Fill of the partial slice is (0.67 - 0.6) * 5 ≈ 0.33 in the example
						// above; the growing brick takes that slice's brick position and rotation.
						growingBrick.GetComponent<GrowingBrick>().setPercent( (p-((i-1f)/5f)) *5f);
						growingBrick.transform.rotation = levelsInner[j][i-1].transform.rotation;
						growingBrick.transform.position = levelsInner[j][i-1].transform.position;
					}
					else
					{
						levels[j][i].SetActive(false);
					}


					levels[j][i].transform.localScale = targetScale;

					i++;
				}
			}
			else
			{
				// Levels above the height are hidden along with all their slices.
				l.SetActive(false);
				i = 1;
				while(i<levels[j].Count)
				{
					levels[j][i].SetActive(false);
					i++;
				}
			}

		}
	}

	void updateTower()
	{
		int currentVid=0;


		// Creates ceil(1000 / 6) = 167 levels, enough to reach the 1000 m cap.
		for(int j=0;j<Mathf.Ceil(towerheight/height);j++)
		{
			List<GameObject> thislevel = new List<GameObject>();
			List<GameObject> thislevelinner = new List<GameObject>();

			levels.Add(thislevel);
			levelsInner.Add(thislevelinner);



			GameObject level = new GameObject();
			level.name = "Level";
			level.transform.parent = this.gameObject.transform;

			thislevel.Add(level);
			bool isEven = (j%2) == 0;

			bool videoReplace = false;
			// Only even levels can hold a video brick, and videos are placed in videoOrder order.
			// The next video goes on the first even level whose base height in meters is above the
			// video's height, which is given in feet. Each level holds at most one video.
			if (isEven && currentVid < Configuration.videoOrder.Length)
			{
				if (Configuration.videoHeights[Configuration.videoOrder[currentVid]] /3.28084 < height * j + shiftUp)
				{
					videoReplace = true;
					currentVid++;
				}
			}



			// Five slices per level, each turned 72 degrees from the one before. Odd and even
			// levels set bricks on opposite sides and turn in opposite directions, and even levels
			// add a further 15 degrees.
			for(int i=1;i<=5;i++)
			{
				GameObject slice = new GameObject();
				slice.transform.parent = level.transform;




				GameObject brick;

				// The first slice of a video level holds the special brick, which gets its video
				// and this controller as towerController.
				if (videoReplace && i==1)
				{
					string v = Configuration.videoOrder[currentVid-1];
					brick = GameObject.Instantiate(garravikBlockPrefab);
					brick.GetComponent<GARRAVIKBrickController>().towerController = this;
					brick.GetComponent<GARRAVIKBrickController>().targetVideo = v;
				}
				else
				{
					brick = GameObject.Instantiate(blockPrefab);
				}


				brick.transform.parent = slice.transform;
				float startRot = 72;





				if (isEven == false)
				{
					brick.transform.position = new Vector3((length*Ox), height/2, (width/2)+(length*Oy));
					slice.transform.rotation = Quaternion.Euler(new Vector3(0,startRot*(i-1),0));
				}
				else
				{
					brick.transform.position = new Vector3((length*Ox)*-1, height/2, (width/2)+(length*Oy));
					slice.transform.rotation = Quaternion.Euler(new Vector3(0,(startRot*-1)*(i-1)+levelShift,0));
				}


				thislevel.Add (slice);
				thislevelinner.Add (brick);
			}

			// Level j sits at 6 * j + 4.52 and starts with a twist of 3 degrees per level.
			level.transform.position = new Vector3(0,(height*j)+shiftUp,0);
			level.transform.rotation = Quaternion.Euler(new Vector3(0,(spin*j) + rotationY,0));



		}
	}

	/// <summary>
	/// Moves the shared garravikAr object to the given brick's position, sets its video, activates
	/// it and calls its PointerEnter.
	/// </summary>
	public void showGarraVikAR(GameObject target, string targetVideo)
	{
		var pos = target.transform.position;
		garravikAr.GetComponent<RYOTAR>().targetVideo = targetVideo;
		garravikAr.transform.position = pos;
		garravikAr.SetActive(true);
		garravikAr.GetComponent<RYOTAR>().PointerEnter();
	}
}
