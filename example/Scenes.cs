// The host's part: builds in code the scenes that the engine would load, since the engine and its
// scene files are not here. Art and sound are blank objects; what the code shows later starts hidden.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene is made by Build, which is subscribed to sceneLoaded. The stub SceneManager raises
/// that event after it destroys the old objects, and Build uses the build index to choose between
/// the menu and a mission.
/// </summary>
public static class Scenes
{
	/// <summary>Build list: the menu is index 1, mission n (from 0) is index n + 2.</summary>
	public static readonly string[] names = { "splash", "menu", "mission1", "mission2", "mission3", "mission4", "mission5", "mission6" };

	/// <summary>Starts an empty world as a first launch, and loads the menu.</summary>
	public static void Launch()
	{
		// Reset destroys every object, clears saved values and any pending load, and sets the time
		// scale back to 1, so every Launch starts from nothing.
		Engine.Reset();
		SceneManager.buildList = names;
		// Removing Build before adding it keeps one subscription, so a second Launch does not
		// build each scene twice.
		SceneManager.sceneLoaded -= Build;
		SceneManager.sceneLoaded += Build;
		// The load is only queued here. The step below runs SceneManager.Advance, which clears the
		// world, raises sceneLoaded and then activates the new root objects.
		SceneManager.LoadScene(1);
		Engine.Step(0.1f);
	}

	static void Build(Scene scene)
	{
		// Index 0, the splash, builds nothing. Build index 3 gives Mission(1), which is mission2
		// in names.
		if (scene.buildIndex == 1) Menu();
		else if (scene.buildIndex > 1) Mission(scene.buildIndex - 2);
	}

	/// <summary>
	/// Build runs while Engine.loading is set, so nothing made here gets Awake or OnEnable yet.
	/// Advance wakes the active trees after Build returns, and objects created inactive stay asleep
	/// until they are activated later.
	/// </summary>
	static GameObject Obj(string name, bool active = true, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Makes an object holding one component T and returns that component, not the object.
	/// </summary>
	static T Add<T>(string name, bool active = true, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		return Obj(name, active, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// Each name gets its index appended, so Blanks("Lock", 6, ...) makes Lock0 to Lock5.
	/// </summary>
	static GameObject[] Blanks(string name, int count, bool active, Transform parent = null)
	{
		var list = new GameObject[count];
		for (int i = 0; i < count; i++) list[i] = Obj(name + i, active, parent);
		return list;
	}

	/// <summary>
	/// Returns the object rather than the collider so calls can chain. The stub physics sends
	/// trigger messages only for pairs in which at least one box is a trigger.
	/// </summary>
	static GameObject Box(GameObject g, float x, float y, float z, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return g;
	}

	// Parts of both scenes: the screen states, the buttons' sound and the mission select.
	static GUIManager Common()
	{
		Add<GameManager>("GameManager");
		var sound = Add<SoundManager>("SoundManager");
		sound.s1 = new AudioSource[4];
		for (int i = 0; i < 4; i++) sound.s1[i] = Add<AudioSource>("Sound" + i);
		sound.soundOnButton = Obj("SoundOnBtn");
		sound.soundOffButton = Obj("SoundOffBtn", false);
		// The menu and each mission build their own GUIManager. Nothing carries over from one
		// scene to the next, because Advance destroys every object before the next scene is built.
		var gui = Add<GUIManager>("GUIManager");
		gui.Instructiontext = Add<Text>("Instruction");
		// Six mission images, one for each mission after the menu in names.
		gui.Levelsimages = Blanks("MissionImage", 6, false);
		gui.LoadingImg = Obj("LoadingImg", false);
		gui.quitObj = Obj("QuitPanel", false);
		gui.NextBtn = Obj("NextBtn");
		gui.PrevBtn = Obj("PrevBtn", false);
		gui.StartBtn = Obj("StartBtn");
		gui.unlockText = Obj("UnlockText", false);
		return gui;
	}

	static void Menu()
	{
		Common();
		var menu = Add<mainMenu>("mainMenu");
		menu.mainmenu = Obj("MainMenuPanel");
		menu.levelpanel = Obj("LevelPanel", false);
		menu.loadingpanel = Obj("LoadingPanel", false);
		// The slider is a child of the hidden loading panel, so it stays inactive in the hierarchy
		// until that panel is shown.
		menu.loadingSlider = Add<Slider>("LoadingSlider", true, menu.loadingpanel.transform);
		menu.soundbtn = Add<Image>("SoundBtn").gameObject;
		menu.menuMusic = Add<AudioSource>("MenuMusic").gameObject;
		menu.soundOnimage = new Sprite { name = "SoundOn" };
		menu.soundOffimage = new Sprite { name = "SoundOff" };
		// lockpanels[i] covers mission i + 2; the sixth covers the slot after the last mission.
		menu.lockpanels = Blanks("Lock", 6, true);
	}

	// Mission n from 0; missions 4 and 6 are inner levels, where the fight inside the train comes first.
	static void Mission(int n)
	{
		// With n counted from 0, inner is true for build indices 5 and 7, which are mission4 and
		// mission6.
		bool inner = n == 3 || n == 5;
		var gui = Common();
		gui.Zoomimg = Obj("Scope", false);
		gui.zoomBtn = Obj("ZoomBtn");
		gui.TargetRan = Obj("TargetRanPanel", false);
		gui.ShotCrowd = Obj("ShotCrowdPanel", false);
		gui.EnemTaskCompleted = Obj("TaskCompletedPanel", false);
		// The zoom manager starts inactive, so its Awake is held back until something activates
		// it.
		var zoom = Add<zoommanager>("ZoomManager", false);
		gui.zoomManager = zoom.gameObject;
		zoom.Slider = Obj("ZoomSlider", false);
		// The listener ignores the value passed to it. The stub raises the event only when the
		// value, after clamping to 0..1, actually changes.
		zoom.Slider.AddComponent<Scrollbar>().onValueChanged.AddListener(v => zoom.onvaluchaged());
		Add<EnergyManager>("EnergyManager");

		var ui = Add<gameplayUI>("GameplayUI");
		// In inner missions the game panel starts hidden while the player and the gun canvas start
		// shown; in the other missions it is the reverse.
		ui.gamepanel = Obj("GamePanel", !inner);
		ui.pausepanel = Obj("PausePanel", false);
		ui.companel = Obj("CompletePanel", false);
		ui.failedpanel = Obj("FailedPanel", false);
		ui.speed = Add<Text>("Speed");
		ui.time = Add<Text>("Time");
		ui.targets = Add<Text>("Targets");
		ui.health = Add<Image>("Health");
		var sounds = Add<soundmanager1>("TrainSounds");
		sounds.trainsound1 = Add<AudioSource>("TrainSound1").gameObject;
		sounds.trainsound2 = Add<AudioSource>("TrainSound2").gameObject;
		sounds.explosionsound = Add<AudioSource>("ExplosionSound", false).gameObject;

		// The train runs along z from the start station at 0 to the end station at 100; the main camera rides in it.
		var train = Box(Obj("Train"), 3, 3, 10);
		// Program finds the train's rigidbody by this tag.
		train.tag = "train";
		train.AddComponent<Rigidbody>();
		Add<Camera>("FollowCamera").gameObject.AddComponent<camFollow>().cameraTarget = train.transform;
		var view = Add<ChangeView>("ViewBtn");
		view.cambtn = view.gameObject;
		// The main camera is a child of the train at local (0, 2, 4), the same spot as CamPos0, so
		// it moves with the train. Camera.main finds it by the MainCamera tag.
		view.cam = Add<Camera>("Main Camera", true, train.transform, 0, 2, 4).gameObject;
		view.cam.tag = "MainCamera";
		view.pos = new[] { Obj("CamPos0", true, train.transform, 0, 2, 4), Obj("CamPos1", true, train.transform, 0, 4, -8), Obj("CamPos2", true, train.transform, 3, 2, 0) };

		// The player stands at (4, 0, 100), between the end station's centre and MovePoint at (8,
		// 0, 100).
		var player = Obj("Player", inner, null, 4, 0, 100);
		player.tag = "Player";
		player.AddComponent<GunHanddle>().guns = new[] { Obj("Rifle", true, player.transform), Obj("Sniper", false, player.transform) };
		Add<lookatPLayer>("Watcher", true, player.transform, 0, 0, 5);
		Obj("MovePoint", true, null, 8, 0, 100).tag = "MovePoint";

		var start = Obj("StartStation");
		var boarding = Add<StartCheck>("StartTrigger", true, start.transform);
		// This trigger spans 10 × 10 × 20 around the origin, so the train's 3 × 3 × 10 box at z 0
		// already overlaps it at the first physics step. The two door triggers at x 2.5 overlap it
		// as well.
		Box(boarding.gameObject, 10, 10, 20, true);
		boarding.campos = Obj("StartCamPos", true, start.transform, 8, 3, 0);
		boarding.gamepanel = ui.gamepanel;
		boarding.pub = Obj("Passengers");
		Box(Obj("Door1", true, null, 2.5f, 0, -2), 1, 2, 1, true).tag = "door 1";
		Box(Obj("Door2", true, null, 2.5f, 0, 2), 1, 2, 1, true).tag = "door 2";
		for (int i = 0; i < 3; i++) {
			// The passengers stand at x 6 and z -2, 2 and 6. Passengers 0 and 1 line up in z with
			// door 1 at z -2 and door 2 at z 2.
			var passenger = Add<PublicMove>("Passenger" + i, true, boarding.pub.transform, 6, 0, 4 * i - 2);
			// Disabled passengers still get Awake when the scene activates. Enabling one later
			// sends OnEnable, and Start runs at the next step.
			passenger.enabled = false;
			passenger.door1 = i == 0;
			passenger.door2 = i == 1;
			passenger.gameObject.AddComponent<Animator>();
			Box(passenger.gameObject, 0.5f, 2, 0.5f);
		}
		// Only the third passenger, which is bound to neither door, gets a drop point.
		boarding.pub.transform.GetChild(2).GetComponent<PublicMove>().drop = Obj("DropPoint", true, null, 6, 0, 8);

		var end = Add<EndCheck>("EndStation", true, null, 0, 0, 100);
		// The end trigger spans z 90 to 110. The train's box reaches 5 units to either side of its
		// centre, so it enters the trigger once its centre passes z 85.
		Box(end.gameObject, 10, 10, 20, true).AddComponent<MeshRenderer>();
		end.isend = true;
		end.start = start;
		end.player = player;
		end.companel = ui.companel;
		end.pub = Obj("EndPassengers", false);
		end.gunCanvas = Obj("GunCanvas", inner);
		end.DoorToOpen = Obj("StationDoor");
		end.DoorToOpen.AddComponent<Animator>().enabled = false;

		var level = Add<LevelManager>("LevelManager");
		level.levels = Blanks("Level", 6, false);
		level.trains = Blanks("TrainModel", 4, false);
		level.timeForLevel = 180;
		level.innerLevel = inner;
		// Two, to match the two zombies made below.
		level.enemiesNum = 2;
		for (int i = 0; i < 2; i++) {
			// The zombies stand at x 20, at z 92 and z 108.
			var zombie = Add<Enemies>("Zombie" + i, true, null, 20, 0, 92 + 16 * i);
			zombie.tag = "Enemies";
			zombie.isActive = true;
			zombie.speed = 1;
			zombie.gameObject.AddComponent<Animator>();
			zombie.gameObject.AddComponent<CharacterController>();
			zombie.gameObject.AddComponent<AudioSource>();
			// The hit box is child 0's child 3.
			Box(Blanks("Part", 4, true, Obj("Model", true, zombie.transform).transform)[3], 1, 2, 1).transform.localPosition = Vector3.up;
			zombie.blood = Obj("Blood", false, zombie.transform);
		}

		// Civilians: a walker, a booth walker, a runner who is to die, and rally, frightened and talking ones.
		var points = new[] { Obj("PointA", true, null, -30, 0, 0), Obj("PointB", true, null, -30, 0, 10), Obj("PointC", true, null, -40, 0, 10), Obj("PointD", true, null, -40, 0, 0) };
		var mats = new[] { new Material { name = "Coat" }, new Material { name = "Shirt" } };
		// Civilian i stands at x -20, z -4i, which runs from z 0 down to z -20. Civilian 2 carries
		// both isRunning and TobeDead.
		for (int i = 0; i < 6; i++) {
			var civilian = Add<Crowd>("Civilian" + i, true, null, -20, 0, -4 * i);
			civilian.iswalking = i < 2;
			civilian.OnBooth = i == 1;
			civilian.isRunning = civilian.TobeDead = i == 2;
			civilian.isRally = i == 3;
			civilian.Isfrightened = i == 4;
			civilian.isTalking = i == 5;
			civilian.isCrowd = true;
			civilian.mats = mats;
			civilian.speed = 1.5f;
			civilian.randAnim = 2;
			civilian.pointa = points[0];
			civilian.pointb = points[1];
			civilian.pointc = points[2];
			civilian.pointd = points[3];
			civilian.blood = Obj("Blood", false, civilian.transform);
			Add<SkinnedMeshRenderer>("Body", true, civilian.transform);
			Box(civilian.gameObject, 0.5f, 2, 0.5f).AddComponent<Animator>();
		}

		var target = Add<BloodActive>("Target", true, null, -10, 0, 100);
		target.gameObject.AddComponent<Animator>();
		// Head is the collider that GunHanddle.Shoot compares a hit against: a 0.3 box at height
		// 1.8 above the target at (-10, 0, 100).
		target.Head = Box(Obj("Head", true, target.transform, 0, 1.8f, 0), 0.3f, 0.3f, 0.3f);
		// bloodProj and bloodPrefab are the same hidden child object.
		target.bloodProj = target.bloodPrefab = Obj("BloodProjection", false, target.transform);
		// Prefabs wait out of sight until they are copied.
		target.bloodSpot = Obj("BloodPool", true, null, 0, -100, 0);
		target.bloodSpot.transform.localScale = Vector3.one * 0.05f;

		var follower = Obj("PathFollower", true, null, 30, 0, 0);
		// The stub agent moves straight at its speed toward whatever destination it is given. The
		// path points lie at z 20, 40 and 60.
		follower.AddComponent<NavMeshAgent>();
		var path = follower.AddComponent<navMeshMove>();
		path.OverrideRotation = true;
		path.points = new[] { Obj("PathPoint0", true, null, 30, 0, 20), Obj("PathPoint1", true, null, 40, 0, 40), Obj("PathPoint2", true, null, 30, 0, 60) };

		// Another train further down the track.
		var crash = Add<CollisionGameOver>("OtherTrain", true, null, 0, 0, 140);
		// This trigger spans z 135 to 145, so the player's train would touch it once its centre
		// passed z 130. Program stops the train at about z 100.
		Box(crash.gameObject, 3, 3, 10, true);
		crash.gameover = Obj("GameOverPanel", false);
		crash.explosion = Obj("Explosion", true, null, 0, -100, 0);
	}
}
