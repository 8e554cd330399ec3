// The four scenes that have scripts, built as their scene files would be: each controller's
// public fields filled, each button wired to its controller, a GAScreenView in each.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Engine.Load calls the builder for a name after clearing the old scene; a name with no
	/// builder gives an empty scene.
	/// </summary>
	public static void Register() {
		Engine.scenes["MainMenuScene"] = MainMenuScene;
		Engine.scenes["ModeSelectScene"] = ModeSelectScene;
		Engine.scenes["GivingTowerLoaderScene"] = GivingTowerLoaderScene;
		Engine.scenes["GivingTowerScene"] = GivingTowerScene;
	}

	static void MainMenuScene() {
		// Each controller sits on its own object, and its buttons reach it through closures made
		// here.
		MainMenuSceneController controller = Make("Main Menu").AddComponent<MainMenuSceneController>();
		MakeButton("Tower", "The Giving Tower", () => controller.ChangeLevel("GivingTowerScene"));
		// GARRAVIKListScene has no builder, so loading it leaves an empty scene that still prints
		// its Loaded line; the button starts locked until the controller unlocks it.
		controller.garravikButton = MakeButton("GARRAVIK", "GARRAVIK Videos", () => controller.ChangeLevel("GARRAVIKListScene"));
		controller.garravikButton.interactable = false;
		// MakeButton puts the label Text on the button's own object, so GetComponent finds it
		// there.
		controller.garravikButtonText = controller.garravikButton.GetComponent<Text>();
		MakeButton("Donate", "Donate", controller.Donate);
		ScreenView("Main Menu");
	}

	static void ModeSelectScene() {
		ModeSelectSceneController controller = Make("Mode Select").AddComponent<ModeSelectSceneController>();
		// The panels are children of the canvas, and activeInHierarchy checks parents, so the
		// buttons under a hidden panel get no messages and no command finds them.
		controller.theCanvas = Make("Canvas");
		controller.chooseMode = Make("Choose Mode", controller.theCanvas);
		controller.cardboardMode = Make("Cardboard Mode", controller.theCanvas);
		controller.cardboardMode.SetActive(false);
		controller.magicWindowMode = Make("Magic Window Mode", controller.theCanvas);
		controller.magicWindowMode.SetActive(false);
		MakeButton("Cardboard", "I have a Cardboard", () => controller.SetHasCardboard(true), controller.chooseMode);
		MakeButton("Magic Window", "Magic Window", () => controller.SetHasCardboard(false), controller.chooseMode);
		// Back hangs from the canvas itself, so it stays visible whichever panel is shown.
		MakeButton("Back", "Back", controller.Back, controller.theCanvas);
		ScreenView("Mode Select");
	}

	static void GivingTowerLoaderScene() {
		GivingTowerLoaderSceneController loader = Make("Loader").AddComponent<GivingTowerLoaderSceneController>();
		loader.textCanvas = Make("Text Canvas");
		// text is a GameObject carrying a Text, not the Text itself.
		loader.text = Make("Text", loader.textCanvas);
		loader.text.AddComponent<Text>();
		loader.logoCanvas = Make("Logo Canvas");
		loader.spinner = Make("Spinner", loader.logoCanvas);
		LogoLoader logo = loader.spinner.AddComponent<LogoLoader>();
		// The arc is a child of the Spinner object that carries the LogoLoader.
		logo.spinner = Make("Spinner Arc", loader.spinner);
		logo.spinner.AddComponent<SpriteRenderer>();
		loader.imageCanvas = Make("Image Canvas");
		loader.mat = Make("Fade", loader.imageCanvas).AddComponent<RawImage>();
		MakeButton("Back", "Back", loader.Back);
		ScreenView("Giving Tower Loader");
	}

	static void GivingTowerScene() {
		Make("Tower Scene").AddComponent<GivingTowerSceneController>();
		GivingTowerViewerController viewer = Viewer();

		GivingTower tower = Make("Giving Tower").AddComponent<GivingTower>();
		tower.towerViewer = viewer.gameObject;
		// Prefabs are out of Engine.objects, so they never start and look doesn't list them;
		// Instantiate copies them with their components, such as the video brick's
		// GARRAVIKBrickController.
		tower.blockPrefab = Prefab("Brick");
		tower.garravikBlockPrefab = Prefab("Video Brick");
		tower.garravikBlockPrefab.AddComponent<GARRAVIKBrickController>();
		tower.ARElement = Make("AR").AddComponent<BuildingAR>();
		tower.ARElement.heightText = Make("Height Text", tower.ARElement.gameObject);
		tower.ARElement.heightText.AddComponent<Text>();
		GrowingBrick growing = Make("Growing Brick").AddComponent<GrowingBrick>();
		// Five children, Growing Brick 1 to Growing Brick 5, in that order.
		growing.bricks = Enumerable.Range(1, 5).Select(i => Make("Growing Brick " + i, growing.gameObject)).ToArray();
		tower.growingBrick = growing.gameObject;
		tower.garravikAr = Make("GARRAVIK AR");
		// The AR object starts hidden, and its RYOTAR already knows the viewer.
		tower.garravikAr.AddComponent<RYOTAR>().viewer = viewer;
		tower.garravikAr.SetActive(false);
		ScreenView("Giving Tower");
	}

	static GivingTowerViewerController Viewer() {
		GivingTowerViewerController viewer = Make("Viewer").AddComponent<GivingTowerViewerController>();
		viewer.cardboard = Make("Cardboard", viewer.gameObject).AddComponent<Cardboard>();
		// The floors' heights in metres, under the tower's top at 1000 m.
		float[] heights = { 0, 100, 250, 500, 800 };
		// Names count from 1 while indexes count from 0: height 250, at index 2, becomes Target 3.
		viewer.targetPoints = heights.Select((height, i) => Point("Target " + (i + 1), height)).ToArray();
		// 1200 m puts the cloud point above the tower's top.
		viewer.cloudView = Point("Cloud View", 1200);
		viewer.viewRotation = Make("View Rotation", viewer.gameObject);
		viewer.viewSphere = Make("View Sphere", viewer.gameObject);
		viewer.sphereLeft = Make("Sphere Left", viewer.viewSphere);
		viewer.sphereLeft.AddComponent<Renderer>();
		viewer.sphereRight = Make("Sphere Right", viewer.viewSphere);
		viewer.sphereRight.AddComponent<Renderer>();
		// Materials are not GameObjects, so they only carry a name and are never registered with
		// the engine.
		viewer.level1Mat = new Material { name = "Level 1" };
		viewer.level2Mat = new Material { name = "Level 2" };
		viewer.level3Mat = new Material { name = "Level 3" };
		viewer.level4Mat = new Material { name = "Level 4" };
		viewer.level5Mat = new Material { name = "Level 5" };
		viewer.levelCloudMat = new Material { name = "Cloud" };
		viewer.fader = Make("Fader").AddComponent<RawImage>();
		viewer.soundCityLow = Make("City Low Sound").AddComponent<AudioSource>();
		viewer.soundCityMedium = Make("City Medium Sound").AddComponent<AudioSource>();
		viewer.soundWindHigh = Make("Wind High Sound").AddComponent<AudioSource>();
		viewer.easterEggs = new[] { Make("Easter Egg 1"), Make("Easter Egg 2") };
		viewer.elevatorPanel = Make("Elevator Panel");
		// A second transform component, so GetComponent<RectTransform> finds one; the object's
		// transform property stays the plain one made with it.
		viewer.elevatorPanel.AddComponent<RectTransform>();
		// Floor N calls index N - 1, matching targetPoints: Floor 1 goes to index 0, Target 1 at 0
		// m.
		viewer.button1 = ElevatorButton("Floor 1", () => viewer.moveToIfNotThere(0), viewer.elevatorPanel);
		viewer.button2 = ElevatorButton("Floor 2", () => viewer.moveToIfNotThere(1), viewer.elevatorPanel);
		viewer.button3 = ElevatorButton("Floor 3", () => viewer.moveToIfNotThere(2), viewer.elevatorPanel);
		viewer.button4 = ElevatorButton("Floor 4", () => viewer.moveToIfNotThere(3), viewer.elevatorPanel);
		viewer.button5 = ElevatorButton("Floor 5", () => viewer.moveToIfNotThere(4), viewer.elevatorPanel);
		viewer.homeButton = ElevatorButton("Home", viewer.GoHome, viewer.elevatorPanel);
		viewer.cloudButton = ElevatorButton("Cloud", viewer.GoCloud, viewer.elevatorPanel);
		return viewer;
	}

	/// <summary>
	/// The GameObject constructor registers the object with the engine, so everything made here is
	/// live at once; with no parent it stays at the scene's top.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null) {
		GameObject made = new GameObject(name);
		if (parent != null) {
			made.transform.parent = parent.transform;
		}
		return made;
	}

	/// <summary>An object that doesn't run until it is copied.</summary>
	static GameObject Prefab(string name) {
		GameObject prefab = new GameObject(name);
		// The constructor has just registered it, so it is taken out again.
		Engine.objects.Remove(prefab);
		return prefab;
	}

	static Transform Point(string name, float height) {
		Transform point = Make(name).transform;
		// Only the height is set; x and z stay 0.
		point.position = new Vector3(0, height, 0);
		return point;
	}

	/// <summary>
	/// The label Text shares the Button's object, so click finds the button by name and look prints
	/// name and label, e.g. Tower: The Giving Tower.
	/// </summary>
	static Button MakeButton(string name, string label, UnityAction onClick, GameObject parent = null) {
		GameObject made = Make(name, parent);
		made.AddComponent<Text>().text = label;
		Button button = made.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>A button that a Cardboard user presses by gazing at it.</summary>
	static GameObject ElevatorButton(string name, UnityAction onClick, GameObject panel) {
		// Elevator buttons show their name as their label, e.g. Floor 3.
		GameObject button = MakeButton(name, name, onClick, panel).gameObject;
		button.AddComponent<ElevatorButton>();
		button.AddComponent<HoverButton>();
		return button;
	}

	static void ScreenView(string screenName) {
		// Each builder ends with one of these, so every scene has a screen name.
		Make("Screen View").AddComponent<GAScreenView>().screenName = screenName;
	}
}
