/*
 * Builds every scene in code when the engine loads it: Register maps MainMenu, LevelSelection and
 * Level1 to Level10 to builder methods. Each builder creates objects through Obj and Btn, adds
 * scripts, fills their fields with the objects they use and adds each button's handlers to its
 * onClick. While a builder runs the engine calls no Awake or OnEnable, so scripts can be added
 * before their fields are set; afterwards it wakes the new active roots and their active children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code as the editor would lay them out: the objects, names, tags and references
/// that the scripts use, and every button wired to its handler.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("LevelSelection", LevelSelection);
		// Level1 to Level10 all use the same builder, so they load an identical layout.
		for (int i = 1; i <= 10; i++) Engine.Register("Level" + i, Level);
	}

	/// <summary>
	/// Creates an object as a child of parent, or as a root when parent is null, and sets its own
	/// active flag; an inactive object also hides every child later put under it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.parent = parent == null ? null : parent.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Each button gets an Image so it can be tinted, and its handlers run in the order given.
	/// </summary>
	static Button Btn(string name, GameObject parent, params Action[] onClick)
	{
		var g = Obj(name, parent);
		g.AddComponent<Image>();
		var b = g.AddComponent<Button>();
		foreach (var call in onClick) b.onClick.AddListener(call);
		return b;
	}

	static AudioSource Sound(string name, GameObject parent = null) { return Obj(name, parent).AddComponent<AudioSource>(); }

	/// <summary>
	/// A loading screen is a root, active unless told otherwise, with three inactive children named
	/// after it plus 1 to 3, such as MenuLoading1 to MenuLoading3.
	/// </summary>
	static GameObject Loading(string name, bool active = true)
	{
		var g = Obj(name, null, active);
		for (int i = 1; i <= 3; i++) Obj(name + i, g, false);
		return g;
	}

	/// <summary>
	/// Deactivates an already built object and returns it, so a button can be made and hidden in
	/// one expression.
	/// </summary>
	static GameObject Inactive(GameObject g) { g.SetActive(false); return g; }

	static void MainMenu()
	{
		Sound("MM").Play();
		var menu = Obj("Menu");
		var mm = menu.AddComponent<Main_Menu_Script>();
		var old = menu.AddComponent<mainMenuScript>();
		menu.AddComponent<AudioSource>();
		var privacy = menu.AddComponent<PrivacyPolicyHandler>();
		mm.loadingScreenObject = Loading("MenuLoading");
		// The arrow sprites are named so show can tell them apart; Arrows starts out showing
		// arrow_up.
		mm.arrow_up = new Sprite { name = "arrow_up" };
		mm.arrow_down = new Sprite { name = "arrow_down" };
		mm.arrows = Obj("Arrows");
		mm.arrows.AddComponent<Image>().sprite = mm.arrow_up;
		// Panel starts hidden with an Animator, and the rate, more apps, remove ads, restore and
		// invite buttons are its children, so a click on them reports them hidden until Panel is
		// shown.
		mm.panel = Obj("Panel", null, false);
		mm.panel.AddComponent<Animator>();
		Btn("PlayButton", null, mm.playButton);
		Btn("MoreButton", null, mm.movement_of_other_Buttons);
		Btn("RateButton", mm.panel, mm.rateUSButton);
		Btn("MoreAppsButton", mm.panel, mm.moreAppsButton);
		Btn("RemoveAdsButton", mm.panel, mm.RemoveAdsButtonPressed);
		Btn("RestoreButton", mm.panel, mm.RestoreButtonClick);
		Btn("InviteButton", mm.panel, mm.inviteFreinds);
		old.loading_screen = Obj("PlayLoading", null, false);
		Btn("OldPlayButton", null, old.playButtonClicked);
		privacy.privacydialog = Obj("PrivacyDialog", null, false);
		Btn("PrivacyLink", privacy.privacydialog, privacy.PrivacyCilcked);
		Btn("PrivacyClose", privacy.privacydialog, privacy.CloseDialog);
		Btn("PrivacyButton", null, privacy.ShowDialog);
	}

	static void LevelSelection()
	{
		var ls = Obj("LevelSelect").AddComponent<LevelSelectionScript>();
		ls.level = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// CreateDelegate binds each button to the script method named level1Button to
			// level10Button, and the button objects fill ls.level in the same order, index 0 for
			// Level1Button.
			var b = Btn("Level" + (i + 1) + "Button", null, (Action)Delegate.CreateDelegate(typeof(Action), ls, "level" + (i + 1) + "Button"));
			// Every level button starts locked: not interactable and at alpha 0.5, which show
			// prints until a script changes them.
			b.interactable = false;
			b.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			ls.level[i] = b.gameObject;
		}
		ls.loadingScreenObject = Loading("SelectLoading");
		ls.inAppSheet = Obj("InAppSheet", null, false);
		// UnlockAllButton first shows InAppSheet, then calls unlockAllButtonPressed.
		ls.unlockAllButton = Btn("UnlockAllButton", null, () => ls.inAppSheet.SetActive(true), ls.unlockAllButtonPressed).gameObject;
		Btn("BackButton", null, ls.backButton);
	}

	static void Level()
	{
		// The GP music starts at once and is also handed to gamePlayScript as GPsound; the four
		// other sounds are built stopped.
		var music = Sound("GP");
		music.Play();
		Sound("Button");
		Sound("Horn");
		Sound("Level_fail");
		Sound("Level_complete");

		// GamePlay_Script: loading, objective, fuel, pause, cameras, horn and the level's end.
		var gp = Obj("GamePlay").AddComponent<GamePlay_Script>();
		// GamePlay_Script gets three active button groups, the cameras and its dialogs, and every
		// dialog starts hidden.
		gp.loading_screen = Loading("LoadingScreen");
		gp.gp_1 = Obj("GameplayButtons1");
		gp.gp_2 = Obj("GameplayButtons2");
		gp.gp_3 = Obj("GameplayButtons3");
		Btn("PauseButton", gp.gp_1, gp.pause_game_play);
		Btn("CameraButton", gp.gp_1, gp.change_camera_prespective);
		Btn("Horn_button", gp.gp_2, gp.Play_Horn_sound);
		Btn("ControlButtons1", gp.gp_3, gp.Change_sprite_of_controlbuttons1);
		Btn("ControlButtons2", gp.gp_3, gp.Change_sprite_of_controlbuttons2);
		gp.select_Controls = Obj("SelectControls", gp.gp_3);
		gp.select_Controls.AddComponent<Image>();
		gp.main_camera = Obj("MainCamera");
		// Only MainCamera starts active, and each camera object also carries an AudioListener.
		gp.second_camera = Obj("SecondCamera", null, false);
		gp.third_camera = Obj("ThirdCamera", null, false);
		foreach (var cam in new[] { gp.main_camera, gp.second_camera, gp.third_camera }) { cam.AddComponent<Camera>(); cam.AddComponent<AudioListener>(); }
		gp.objective_dailoug = Obj("ObjectiveDialog", null, false);
		Obj("ObjectiveText", Obj("ObjectivePanel", gp.objective_dailoug)).AddComponent<Text>().text = "Reach the end of the road";
		Btn("ObjectiveOKButton", gp.objective_dailoug, gp.Ok_dailoug_pressed);
		gp.pause_dailoug = Obj("PauseDialog", null, false);
		Btn("ResumeButton", gp.pause_dailoug, gp.resume_game_play);
		Btn("RestartButton", gp.pause_dailoug, gp.restart_game_play);
		Btn("HomeButton", gp.pause_dailoug, gp.home);
		gp.level_fail = Obj("LevelFailDialog", null, false);
		Btn("FailRestartButton", gp.level_fail, gp.restart_game_play);
		Btn("FailHomeButton", gp.level_fail, gp.home);
		gp.level_complete = Obj("LevelCompleteDialog", null, false);
		Btn("NextButton", gp.level_complete, gp.next_button_pressed);
		Btn("CompleteHomeButton", gp.level_complete, gp.home);
		gp.rate_us_dialoug = Obj("RateDialog", null, false);
		Btn("RateUsButton", gp.rate_us_dialoug, gp.rateUSButton);
		gp.Fuel_bar = Obj("FuelBar");
		gp.Fuel_bar.transform.localScale = new Vector3(100, 1, 1);
		gp.Fuel_dialog = Obj("FuelDialog", null, false);
		gp.using_trafficSystem = true;
		// The player's vehicle tag is set to Player, and two active TrafficSystemVehicle objects
		// stand at the root.
		gp.my_vehicle_tag = "Player";
		Obj("TrafficCar1").AddComponent<TrafficSystemVehicle>();
		Obj("TrafficCar2").AddComponent<TrafficSystemVehicle>();

		// gamePlayScript and chepiii: the rickshaw level's controls and dialogues.
		var game = Obj("RickshawGame");
		var gs = game.AddComponent<gamePlayScript>();
		game.AddComponent<AudioSource>();
		var ch = game.AddComponent<chepiii>();
		// chepiii is added disabled: its Awake still runs when the scene wakes, but OnEnable,
		// Start and Update wait until it is enabled.
		ch.enabled = false;
		ch.loading = Obj("ChepiiiLoading");
		ch.loadingText = ch.loading.AddComponent<Text>();
		ch.mesh1 = Obj("Mesh1", null, false);
		ch.mesh2 = Obj("Mesh2", null, false);
		ch.meshes = new GameObject[0];
		gs.loadingScreen = Loading("RickshawLoading");
		gs.edyControls = Obj("EdyControls");
		gs.otherControls = Obj("OtherControls");
		gs.objDialogue = Obj("ObjDialogue", null, false);
		Btn("ObjOKButton", gs.objDialogue, gs.okButtonObjectiveClicked);
		gs.pauseDialogue = Obj("RickshawPauseDialog", null, false);
		Btn("RickshawResumeButton", gs.pauseDialogue, gs.resumeButtonClick);
		Btn("RickshawRestartButton", gs.pauseDialogue, gs.restartButtonClick);
		Btn("RickshawHomeButton", gs.pauseDialogue, gs.homeButtonClick);
		gs.Level_complete = Obj("RickshawCompleteDialog", null, false);
		Btn("RickshawNextButton", gs.Level_complete, gs.next_button_pressed);
		var driving = Sound("DrivingSound");
		driving.Play();
		gs.drivingSound = driving.gameObject;
		gs.GPsound = music;
		Btn("RickshawPauseButton", gs.otherControls, gs.pauseButtonClick);

		// rickshawSwitcher with both rickshaws under one parent, their cameras, controls and nitro.
		var sw = Obj("Switcher").AddComponent<rickshawSwitcher>();
		gs.rickshawSwitcherHandler = sw;
		sw.carControls = Obj("CarControls", gs.edyControls);
		sw.cnJoyStick = Obj("Joystick");
		sw.movingControlz = Obj("MovingControls");
		// flyingControls holds the same Joystick and MovingControls objects as the switcher; the
		// four movement buttons inside MovingControls have no handlers.
		gs.flyingControls = new[] { sw.cnJoyStick, sw.movingControlz };
		foreach (var name in new[] { "AccelerateButton", "ReverseButton", "LeftButton", "RightButton" }) Btn(name, sw.movingControlz);
		sw.flyButton = Btn("FlyButton", gs.otherControls, sw.flyButtonClicked).gameObject;
		sw.nosButton = Btn("NosButton", gs.otherControls, sw.nosButtonClicked).gameObject;
		sw.nosSheet = Obj("NosGauge", gs.otherControls);
		sw.nosSheet.AddComponent<Image>();
		sw.NosSound = Sound("NosSound").gameObject;
		sw.landingSound = Sound("LandingSound");
		sw.smoothFollowCamEdyRickshaw = Obj("GroundCam");
		sw.smoothFollowCamEdyRickshaw.AddComponent<Camera>();
		sw.smoothFollowCamFlyingRickshaw = Obj("FlyingCam");
		sw.smoothFollowCamFlyingRickshaw.AddComponent<Camera>().enabled = false;
		var warning = Obj("WarningImage", null, false);
		var vehicles = Obj("Vehicles");

		// Both rickshaws start inactive under Vehicles, so the engine steps neither Rigidbody
		// until a rickshaw is switched on.
		var edy = Obj("GroundRickshaw", vehicles, false);
		var edyBody = edy.AddComponent<Rigidbody>();
		edyBody.mass = 100;
		edy.AddComponent<Collider>();
		edy.AddComponent<VehiclePhysics>();
		var cd = edy.AddComponent<collisionDetection>();
		cd.collisionSound = Sound("CollisionSound", edy);
		cd.warningImage = warning;
		cd.rickshawSwitcherHandler = sw;
		sw.rickshawEdy = edy;
		sw.flyingEdyTyres = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			sw.flyingEdyTyres[i] = Obj("GroundTyre" + (i + 1), edy);
			sw.flyingEdyTyres[i].AddComponent<rotateTyres>().rB = edyBody;
			Obj("Spark", sw.flyingEdyTyres[i], false);
		}

		var fly = Obj("FlyingRickshaw", vehicles, false);
		var fc = fly.AddComponent<flyingController>();
		fc.rB = fly.AddComponent<Rigidbody>();
		fc.rB.mass = 100;
		fly.AddComponent<Collider>();
		fc.collisionSound = Sound("FlyingCollisionSound", fly);
		fc.wingsOpenSound = Sound("WingsOpenSound", fly);
		fc.wingsCloseSound = Sound("WingsCloseSound", fly);
		fc.animationGameObject = fly.AddComponent<Animation>();
		fc.animationOpen = "open";
		fc.animationClose = "close";
		fc.animationFly = "fly";
		fc.rickshawSwitcherHandler = sw;
		fc.warningImage = warning;
		fc.GamePlayScript = gs;
		fc.rotationFactor = 1;
		fc.turnValueFactor = 0.1f;
		fc.newforwardForce = 500;
		sw.rickshawFlying = fly;
		// The switcher gets each flying tyre's Animation and flyingController the tyre object
		// itself; index i is the same tyre in both arrays.
		sw.flyingRickshawTyres = new Animation[2];
		fc.flyingRickshawTyres = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			fc.flyingRickshawTyres[i] = Obj("FlyingTyre" + (i + 1), fly);
			sw.flyingRickshawTyres[i] = fc.flyingRickshawTyres[i].AddComponent<Animation>();
			Obj("Spark", fc.flyingRickshawTyres[i], false);
		}

		// The drone.
		var drone = Obj("Drone");
		// The drone stands at x = 50 with its own Rigidbody, which the engine steps from the first
		// frame because Drone is active.
		drone.transform.localPosition = new Vector3(50, 0, 0);
		drone.AddComponent<Rigidbody>();
		var ac = drone.AddComponent<accelerometer>();
		foreach (var name in new[] { "PressStartButton", "UseTilt", "UseUpDownButton", "SlowSpeedatSharpTurns", "ThatsIt", "CompleteAlltheCheckpoints", "HelicopterSound", "FlyingSound", "TakeOffSound", "TimeAlarmSound" })
			typeof(accelerometer).GetField(name).SetValue(ac, Sound(name, drone));
		ac.startcam = Obj("StartCam", null, false);
		ac.startcam.AddComponent<Camera>();
		ac.ObjectiveDialogue = Obj("DroneObjective");
		Btn("TiltControlsButton", ac.ObjectiveDialogue, ac.AccelerometerControls);
		Btn("ThrottleControlsButton", ac.ObjectiveDialogue, ac.ThrottleControls);
		Btn("DroneOKButton", null, ac.okClicked);
		// Start engine, take off, race, brake, pause and switch camera are built hidden; race and
		// brake have no handlers, and the drone's pause and camera buttons call GamePlay_Script.
		ac.startEngineButton = Inactive(Btn("StartEngineButton", null, ac.StartEngineClicked).gameObject);
		ac.TakeOffButton = Inactive(Btn("TakeOffButton", null, ac.TakeOff).gameObject);
		ac.RaceButton = Inactive(Btn("RaceButton", null).gameObject);
		ac.BrakeButton = Inactive(Btn("BrakeButton", null).gameObject);
		ac.PauseButton = Inactive(Btn("DronePauseButton", null, gp.pause_game_play).gameObject);
		ac.SwitchCamButton = Inactive(Btn("SwitchCamButton", null, gp.change_camera_prespective).gameObject);
		ac.Throttle = Obj("Throttle", null, false);
		ac.UpDownSlider = Obj("UpDownSlider", ac.Throttle).AddComponent<Slider>();
		Btn("SwitchControlsButton", ac.Throttle, ac.SwitchControls);
		ac.SpeedBar = Obj("SpeedBar", null, false);
		ac.speedImage = ac.SpeedBar.AddComponent<Image>();
		ac.DroneModels = Obj("DroneModels", drone);
		// DroneModel's Animation has rotors as its default clip, so a Play without a name plays
		// rotors.
		Obj("DroneModel", ac.DroneModels).AddComponent<Animation>().clip = "rotors";
		ac.ResetValue = 0.2f;
		ac.turnSpeed = 1;
		ac.maxTilt = 10;
		ac.maxTurnLean = 10;
		ac.LerpTime = 0.1f;
		ac.TurnFactor = 1;
		ac.newforwardForce = 0.01f;

		// Scenery merged by CombineChildren, and the things a vehicle can touch.
		Obj("Scenery").AddComponent<CombineChildren>();
		var brick = new Material { name = "Brick" };
		var glass = new Material { name = "Glass" };
		for (int i = 0; i < 3; i++)
		{
			var b = Obj("Building" + (i + 1), GameObject.Find("Scenery"));
			b.transform.localPosition = new Vector3(10 * i, 0, 100);
			// Each building gets its own 5 by 5 quad of four corners with one submesh of two
			// triangles, 0-1-2 and 0-2-3.
			b.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Quad", vertices = new[] { new Vector3(0, 0), new Vector3(0, 5), new Vector3(5, 5), new Vector3(5, 0) }, triangles = new[] { new[] { 0, 1, 2, 0, 2, 3 } } };
			// The middle building, i = 1, uses Glass; the other two share one Brick material.
			b.AddComponent<MeshRenderer>().material = i == 1 ? glass : brick;
		}
		Obj("Wall").tag = "Walls";
		Obj("Floor").tag = "floor";
		Obj("Rock");
		Obj("restartGameCheck");
		// The four are found again by name, which works because they are active roots; each gets a
		// Collider.
		foreach (var name in new[] { "Wall", "Floor", "Rock", "restartGameCheck" }) GameObject.Find(name).AddComponent<Collider>();
	}
}
