/*
 * Tests drive the game's scenes through a stepped engine clock and check menus, saves, mission
 * loading, the train ride, shooting, zombies, civilians and cameras. Helpers build the common
 * situations. Mission starts from a fresh launch, while Replay goes back through the menu scene
 * with the saves kept. Arrive runs the tagged train to z 100 and stops it, and Shoot aims the main
 * camera at an object before firing. State lives in singletons and PlayerPrefs, so every test
 * opens with a launch. Timings are pinned by stepping just short of a threshold, asserting, and
 * then stepping past it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job of shared/jobs.md, in the example's scenes, then the rules they rest on.</summary>
public class JobTests
{
	// The zombies log every frame.
	static JobTests() { Console.SetOut(TextWriter.Null); }

	static GUIManager Gui { get { return GUIManager.Instance; } }
	static gameplayUI Ui { get { return gameplayUI.Instance; } }
	/// <summary>
	/// Tests read this before an event and again after it, and expect exactly one more
	/// interstitial.
	/// </summary>
	static int Ads { get { return Adsapi.instance.interstitials; } }
	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	// A first launch, then mission n (from 0) loaded as its start button does.
	static void Mission(int n = 0)
	{
		Scenes.Launch();
		mainMenu.Instance.loadlevel(n);
		// StartMission_LoadsItsSceneWithTheSliderFollowing shows the loading slider at 0.9 after
		// one step and the mission scene active only after the second, so two steps are needed
		// before callers inspect the mission.
		Engine.Step(0.1f, 2);
	}

	// Back to the menu and into mission n by its start button, keeping the saves.
	static void Replay(int n)
	{
		// Build index 1 is the menu scene. Loading it directly skips Scenes.Launch, so saves
		// written earlier, such as a raised level, carry into the replay.
		SceneManager.LoadScene(1);
		Engine.Step(0.1f);
		mainMenu.Instance.loadlevel(n);
		Engine.Step(0.1f, 2);
	}

	/// <summary>
	/// The train is looked up on every use, so after a scene load this reaches the new mission's
	/// train rather than a destroyed one.
	/// </summary>
	static Rigidbody Train { get { return GameObject.FindGameObjectWithTag("train").GetComponent<Rigidbody>(); } }

	// Drives the train into the end station and stops it there.
	static void Arrive()
	{
		// At 10 units a second and 0.1 s steps, the train gains about one unit of z per step.
		Train.velocity = new Vector3(0, 0, 10);
		while (Train.transform.position.z < 100) Engine.Step(0.1f);
		// The extra step after zeroing velocity lets the game see a stopped train.
		// EndStation_PutsThePlayerOnFootOnlyOnceStopped shows that nothing happens while the train
		// still moves.
		Train.velocity = Vector3.zero;
		Engine.Step(0.1f);
	}

	static void Shoot(GameObject at)
	{
		var aim = Camera.main.transform;
		// The camera stands three units toward negative x from the target at the same height and
		// is turned to face it, so its forward points at the target's position.
		aim.position = at.transform.position - new Vector3(3, 0, 0);
		aim.LookAt(at.transform);
		Gui.onShoot();
	}

	static Crowd Civilian(int i) { return GameObject.Find("Civilian" + i).GetComponent<Crowd>(); }
	/// <summary>
	/// Code 5 goes with a dead civilian in the Civilians test, both for one that was shot and for
	/// one that was killed on its path.
	/// </summary>
	static int State(Crowd c) { return c.GetComponent<Animator>().GetInteger("CrowdState"); }

	[Fact]
	public void Launch_SeedsOnceAndFollowsTheSaves()
	{
		Scenes.Launch();
		var menu = mainMenu.Instance;
		Assert.Equal(new object[] { 0, 100000000, 1, "on" }, new object[] { PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("train0"), PlayerPrefs.GetString("sound") });
		Assert.True(menu.menuMusic.activeSelf);
		Assert.Same(menu.soundOnimage, menu.soundbtn.GetComponent<Image>().sprite);
		Assert.Equal(1, Gui.unlockedLevels);
		Assert.True(menu.lockpanels[0].activeSelf);

		// These writes and the reload without Launch show that the seed values are not written
		// again. The menu follows the saves: level 2 gives unlockedLevels 3, so the first two lock
		// panels hide and the third stays.
		PlayerPrefs.SetInt("level", 2);
		PlayerPrefs.SetInt("coins", 5);
		PlayerPrefs.SetString("sound", "off");
		SceneManager.LoadScene(1);
		Engine.Step(0.1f);
		menu = mainMenu.Instance;
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
		Assert.Equal(new[] { false, false, true }, menu.lockpanels.Take(3).Select(p => p.activeSelf));
		Assert.False(menu.menuMusic.activeSelf);
		Assert.Same(menu.soundOffimage, menu.soundbtn.GetComponent<Image>().sprite);
		Assert.Equal(3, Gui.unlockedLevels);
	}

	[Fact]
	public void Music_ToggleIsSavedForTheNextLaunch()
	{
		Scenes.Launch();
		// The first toggle turns sound off and saves that. After the reload the menu music starts
		// off from the save, and a second toggle turns it on and writes "on".
		mainMenu.Instance.sound();
		SceneManager.LoadScene(1);
		Engine.Step(0.1f);
		var menu = mainMenu.Instance;
		Assert.False(menu.menuMusic.activeSelf);
		menu.sound();
		Assert.True(menu.menuMusic.activeSelf);
		Assert.Same(menu.soundOnimage, menu.soundbtn.GetComponent<Image>().sprite);
		Assert.Equal("on", PlayerPrefs.GetString("sound"));
	}

	[Fact]
	public void MissionSelection_StepsThroughTheSix()
	{
		Scenes.Launch();
		var menu = mainMenu.Instance;
		menu.Play();
		Assert.True(menu.levelpanel.activeSelf && !menu.mainmenu.activeSelf && Gui.Levelsimages[0].activeSelf);
		Assert.StartsWith("ZOMBIES HAVE ATTACKED THE CITY STATION", Gui.Instructiontext.text);
		Assert.True(Gui.StartBtn.activeSelf && !Gui.PrevBtn.activeSelf);
		// Five right clicks go from mission 0 to 5, the last of six. With one mission unlocked
		// after a first launch, mission 5 shows the unlock text instead of a start button.
		for (int i = 0; i < 5; i++) Gui.rightArrowCLick();
		Assert.Equal(5, Gui.CurrentLevel);
		Assert.Equal(new[] { 5 }, Enumerable.Range(0, 6).Where(i => Gui.Levelsimages[i].activeSelf));
		Assert.True(Gui.unlockText.activeSelf && !Gui.StartBtn.activeSelf && !Gui.NextBtn.activeSelf && Gui.PrevBtn.activeSelf);
		for (int i = 0; i < 5; i++) Gui.leftArrowCLick();
		Assert.Equal(0, Gui.CurrentLevel);
		Assert.True(Gui.NextBtn.activeSelf && !Gui.PrevBtn.activeSelf);
		menu.back();
		Assert.True(menu.mainmenu.activeSelf && !menu.levelpanel.activeSelf);
		// Only the state that OnPlayInMenu sets is checked here.
		Gui.OnPlayInMenu();
		Assert.Equal(GameManager.MainStates.MISSIONSELECTION, GameManager.Instance.mainstate);
		menu.Play();
		menu.BacktoMenu();
		Assert.True(menu.mainmenu.activeSelf && !menu.levelpanel.activeSelf);
	}

	[Fact]
	public void StartMission_LoadsItsSceneWithTheSliderFollowing()
	{
		Scenes.Launch();
		mainMenu.Instance.Play();
		// One right click and then PlayGame starts mission 1, which is stored in
		// LevelManager.currlevel before any step runs.
		Gui.rightArrowCLick();
		Gui.PlayGame();
		Assert.Equal(1, LevelManager.currlevel);
		Assert.True(mainMenu.Instance.loadingpanel.activeSelf);
		Engine.Step(0.1f);
		Assert.Equal(0.9f, mainMenu.Instance.loadingSlider.value);
		Engine.Step(0.1f);
		// In this build, mission 1's scene is build index 3.
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 6).Where(i => LevelManager.Instance.levels[i].activeSelf));
		Assert.True(LevelManager.Instance.trains[3].activeSelf);
	}

	[Fact]
	public void SoundButtons_PauseAllAudioAndClick()
	{
		Scenes.Launch();
		var sound = SoundManager.Instance;
		sound.SoundOFF();
		Assert.True(AudioListener.pause && sound.soundOffButton.activeSelf && !sound.soundOnButton.activeSelf);
		sound.SoundON();
		Assert.True(!AudioListener.pause && !sound.soundOffButton.activeSelf && sound.soundOnButton.activeSelf);
		sound.onButtonClick();
		Assert.True(sound.s1[0].isPlaying);
	}

	[Fact]
	public void ScreenStates_SetTheStateQuitAndOpenStorePages()
	{
		Scenes.Launch();
		// Time scale is set to 0 first so the test can see QuitNo put it back to 1 as well as hide
		// the dialog.
		Gui.quitObj.SetActive(true);
		Time.timeScale = 0;
		Gui.QuitNo();
		Assert.True(!Gui.quitObj.activeSelf && Time.timeScale == 1);
		var states = new List<GameManager.MainStates>();
		// The state is read right after each press, in this order.
		foreach (var press in new Action[] { Gui.OnOptions, Gui.BackinGame, Gui.OnQuit, Gui.BackTOMenu, Gui.StartLevel, Gui.OnPause, Gui.OnResume, Gui.GameState })
		{
			press();
			states.Add(GameManager.Instance.mainstate);
		}
		Assert.Equal(new[] { "OPTIONS", "GAME", "QUIT", "MENU", "GAME", "PAUSE", "GAME", "GAME" }, states.Select(s => s.ToString()));
		// The store and quit buttons are recognised only by the lines they write, so the console
		// is captured for these six presses and then silenced again. The four store buttons each
		// open a store URL, and QuitYes and exit each write Application.Quit.
		var log = new StringWriter();
		Console.SetOut(log);
		foreach (var press in new Action[] { Gui.MoreApps, Gui.RateUs, mainMenu.Instance.More, mainMenu.Instance.RateUs, Gui.QuitYes, mainMenu.Instance.exit }) press();
		Console.SetOut(TextWriter.Null);
		Assert.Equal(4, Regex.Matches(log.ToString(), "OpenURL: https://play.google.com/store/apps/").Count);
		Assert.Equal(2, Regex.Matches(log.ToString(), "Application.Quit").Count);
	}

	[Fact]
	public void MissionResults_UnlockOnceAndNextMissionLoadsTheMenuAfterTheLast()
	{
		Scenes.Launch();
		// Two completions after Mission1 raise unlockedLevels only from 1 to 2, and the value
		// survives a menu reload.
		Gui.Mission1();
		Gui.MissionComplete();
		Gui.MissionComplete();
		Assert.Equal(2, Gui.unlockedLevels);
		SceneManager.LoadScene(1);
		Engine.Step(0.1f);
		Assert.Equal(2, Gui.unlockedLevels);
		Assert.False(mainMenu.Instance.lockpanels[0].activeSelf);

		Gui.Mission5();
		// From mission 5, the first NextMission stops on the last entry without loading. The
		// second shows the loading image, and one step later the menu scene has replaced the
		// mission scene.
		Gui.NextMission();
		Assert.True(Gui.CurrentLevel == 5 && !Gui.NextBtn.activeSelf && !Gui.LoadingImg.activeSelf);
		var old = Gui;
		Gui.NextMission();
		Assert.True(Gui.LoadingImg.activeSelf);
		Engine.Step(0.1f);
		// A destroyed engine object converts to false, which shows that the old GUIManager went
		// with its scene.
		Assert.False(old);
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void MissionResults_GameOverPanelsByPriorityQuitAndRestart()
	{
		Mission();
		Arrive();
		// The scope is opened first so the test can see GameOver put its scrollbar back to 0.
		Gui.ZoomManagerOn();
		Engine.Step(0.1f, 6);
		zoommanager.Instance.ZoomBtn();
		// With both flags set, TargetRan wins over ShotCrowd. Clearing enemRan and then
		// Killedpublic moves down the priority to ShotCrowd and then to EnemTaskCompleted.
		Gui.enemRan = Gui.Killedpublic = true;
		Gui.GameOver();
		Assert.True(Gui.TargetRan.activeSelf && !Gui.ShotCrowd.activeSelf);
		Assert.Equal(0, zoommanager.Instance.Slider.GetComponent<Scrollbar>().value);
		Assert.Equal(GameManager.MainStates.GAMEOVER, GameManager.Instance.mainstate);
		Gui.enemRan = false;
		Gui.GameOver();
		Assert.True(!Gui.TargetRan.activeSelf && Gui.ShotCrowd.activeSelf && !Gui.EnemTaskCompleted.activeSelf);
		Gui.Killedpublic = false;
		Gui.GameOver();
		Assert.True(!Gui.ShotCrowd.activeSelf && Gui.EnemTaskCompleted.activeSelf);

		var old = Gui;
		Gui.OnRestart();
		Engine.Step(0.1f);
		// Mission 0's scene is named mission1, and a restart reloads that same scene.
		Assert.True(!old && Scene == "mission1");
		Gui.OnQuitInGame();
		Engine.Step(0.1f);
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void LevelTimer_ShowsMinutesAndSecondsAndFailsOnce()
	{
		Mission();
		var level = LevelManager.Instance;
		// Whole seconds become minutes and seconds, each padded to two digits, and minutes may
		// pass 99: 75 gives 01:15 and 6015 gives 100:15.
		Assert.Equal(new[] { "00:05", "01:15", "10:05", "100:15" }, new[] { 5, 75, 605, 6015 }.Select(level.GetTimeString));
		level.timeForLevel = 1.25f;
		int ads = Ads;
		// With 1.25 s allowed, one 0.1 s step leaves 1.15 s, shown as 00:01. Twelve more steps
		// make 1.3 s in all, which is past the limit.
		Engine.Step(0.1f);
		Assert.Equal("00:01", Ui.time.text);
		Engine.Step(0.1f, 12);
		Assert.True(Ui.failedpanel.activeSelf && !Ui.gamepanel.activeSelf && !EndCheck.Instance.gunCanvas.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Time is restarted before stepping so the test can check the ad count after the failure.
		// By then exactly one interstitial has been added.
		Time.timeScale = 1;
		Engine.Step(0.1f, 2);
		Assert.Equal(ads + 1, Ads);
	}

	[Fact]
	public void Boarding_StoppedTrainAtTheStartSetsPassengersOff()
	{
		Mission();
		var first = GameObject.Find("Passengers").transform.GetChild(0);
		Assert.True(first.GetComponent<PublicMove>().enabled);
		Assert.Equal("walk", first.GetComponent<Animator>().state);
		Assert.False(EndCheck.Instance.start.activeSelf);
		Assert.True(Ui.gamepanel.activeSelf);
		// Assert.Equal on Vector3 goes through the near-equality of its == operator, so small
		// float error still passes.
		Assert.Equal(new Vector3(0, 2, 4), Camera.main.transform.position);
	}

	[Fact]
	public void Passengers_WalkToTheirDoorOrDropPoint()
	{
		Mission();
		var passengers = GameObject.Find("Passengers").transform;
		// This child is taken before stepping, because children that leave the parent shift the
		// indices.
		var dropped = passengers.GetChild(2);
		Engine.Step(0.1f, 10);
		Assert.Equal(4.9f, passengers.GetChild(0).position.x, 3);
		// After forty steps in all, every passenger except this one has left the Passengers
		// parent. This one stands idle on DropPoint.
		Engine.Step(0.1f, 30);
		Assert.Equal(new[] { dropped }, Enumerable.Range(0, passengers.childCount).Select(passengers.GetChild));
		Assert.Equal(GameObject.Find("DropPoint").transform.position, dropped.position);
		Assert.Equal("idle", dropped.GetComponent<Animator>().state);
	}

	[Fact]
	public void EndStation_PutsThePlayerOnFootOnlyOnceStopped()
	{
		Mission();
		var end = EndCheck.Instance;
		Train.velocity = new Vector3(0, 0, 10);
		// One hundred steps at 10 units a second carry the train about 100 units, but the player
		// stays off foot while the train moves.
		Engine.Step(0.1f, 100);
		Assert.False(end.player.activeSelf);
		Train.velocity = Vector3.zero;
		Engine.Step(0.1f);
		Assert.True(end.player.activeSelf && end.gunCanvas.activeSelf && !Ui.gamepanel.activeSelf);
		Assert.Equal("2/2", Ui.targets.text);
		var door = end.DoorToOpen.GetComponent<Animator>();
		// The door animator is still off fifteen steps after the stop and on six steps later, so
		// the door starts between 1.5 s and 2.1 s after the stop.
		Engine.Step(0.1f, 15);
		Assert.False(door.enabled);
		Engine.Step(0.1f, 6);
		Assert.True(door.enabled);
		// Placing OtherTrain on the train makes them meet, and two steps later the player is off
		// foot.
		GameObject.Find("OtherTrain").transform.position = Train.transform.position;
		Engine.Step(0.1f, 2);
		Assert.False(end.player.activeSelf);

		int ads = Ads;
		// With isend clear, levelComplete does nothing: no panel shows and the saved level stays
		// 0. With isend set, level 0 saves level 1, time stops and one interstitial is counted.
		end.isend = false;
		end.levelComplete();
		Assert.True(!Ui.companel.activeSelf && PlayerPrefs.GetInt("level") == 0);
		end.isend = true;
		end.levelComplete();
		Assert.True(Ui.companel.activeSelf && !end.gunCanvas.activeSelf && Time.timeScale == 0);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(ads + 1, Ads);

		// Finishing mission 3 saves level 4. Completing mission 0 again afterwards leaves the save
		// at 4, so a replay does not lower the saved level.
		Mission(3);
		Arrive();
		Assert.True(Ui.companel.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		Replay(0);
		EndCheck.Instance.levelComplete();
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void Zombies_HurtThePlayerAndTheLastKillCompletes()
	{
		Mission();
		var zombies = LevelManager.Instance.zombies;
		var movePoint = GameObject.FindGameObjectWithTag("MovePoint").transform.position;
		// In the time the train takes to arrive, the first zombie closes more than 8 units of its
		// distance to the MovePoint.
		float far = Vector3.Distance(zombies[0].transform.position, movePoint);
		Arrive();
		Assert.True(Vector3.Distance(zombies[0].transform.position, movePoint) < far - 8);
		// Zombie 1 is turned off so only zombie 0 attacks. The loop stops at the first hit, with a
		// cap of 300 steps.
		zombies[1].SetActive(false);
		for (int i = 0; i < 300 && EnergyManager.Instance.health == 100; i++) Engine.Step(0.1f);
		Assert.True(Vector3.Distance(zombies[0].transform.position, EndCheck.Instance.player.transform.position) < 1.01f);
		Assert.Equal(95, EnergyManager.Instance.health);
		// One hit costs 5 of 100 health, shown as fill 0.95. The next hit lands between 15 and 16
		// steps after the first.
		Assert.Equal(0.95f, Ui.health.fillAmount, 3);
		Engine.Step(0.1f, 14);
		Assert.Equal(95, EnergyManager.Instance.health);
		Engine.Step(0.1f, 2);
		Assert.Equal(90, EnergyManager.Instance.health);

		// Two shots kill zombie 0, and the targets count drops from 2/2 to 1/2 between 1.9 s and
		// 2.1 s later.
		Shoot(zombies[0].transform.GetChild(0).GetChild(3).gameObject);
		Shoot(zombies[0].transform.GetChild(0).GetChild(3).gameObject);
		Engine.Step(0.1f, 19);
		Assert.Equal("2/2", Ui.targets.text);
		Engine.Step(0.1f, 2);
		Assert.Equal("1/2", Ui.targets.text);
		// Zombie 1 is turned back on and killed directly, which ends mission 0's last target, and
		// the complete panel shows 21 steps later.
		zombies[1].SetActive(true);
		zombies[1].GetComponent<Enemies>().EnemDead();
		Engine.Step(0.1f, 21);
		Assert.True(Ui.companel.activeSelf);

		Mission(5);
		// In mission 5 every zombie is destroyed once killed, but the mission goes on with no
		// completion and the player off foot.
		foreach (var zombie in LevelManager.Instance.zombies) zombie.GetComponent<Enemies>().EnemDead();
		Engine.Step(0.1f, 21);
		Assert.True(LevelManager.Instance.zombies.All(z => !z) && Ui.gamepanel.activeSelf && !Ui.companel.activeSelf);
		Assert.True(!EndCheck.Instance.player.activeSelf && !EndCheck.Instance.gunCanvas.activeSelf);
	}

	[Fact]
	public void Shooting_HitsWhatLiesUnderTheAimAndGunsSwitch()
	{
		Mission();
		Arrive();
		var zombie = LevelManager.Instance.zombies[0].GetComponent<Enemies>();
		var hitBox = zombie.transform.GetChild(0).GetChild(3).gameObject;
		// Each hit takes 50 health. The second hit kills the zombie and untags it, and a third
		// leaves health at 0.
		Shoot(hitBox);
		Assert.True(zombie.health == 50 && !zombie.isDead);
		Shoot(hitBox);
		Assert.True(zombie.isDead && zombie.blood.activeSelf && zombie.tag == "Untagged");
		Shoot(hitBox);
		Assert.Equal(0, zombie.health);
		Shoot(Civilian(5).gameObject);
		Assert.True(Civilian(5).blood.activeSelf);
		Shoot(BloodActive.Instance.Head);
		Assert.True(BloodActive.Instance.bloodProj.activeSelf);

		var guns = EndCheck.Instance.player.GetComponent<GunHanddle>().guns;
		// GunSwitch swaps which of the two guns is active, and a second call swaps back.
		Gui.GunSwitch();
		Assert.Equal(new[] { false, true }, guns.Select(g => g.activeSelf));
		Gui.GunSwitch();
		Assert.Equal(new[] { true, false }, guns.Select(g => g.activeSelf));
	}

	[Fact]
	public void ScopeZoom_BandsSetTheViewAndZeroClosesIt()
	{
		Mission();
		Arrive();
		Gui.ZoomManagerOn();
		Engine.Step(0.1f, 6);
		var zoom = zoommanager.Instance;
		var bar = zoom.Slider.GetComponent<Scrollbar>();
		zoom.ZoomBtn();
		Assert.True(!Gui.zoomBtn.activeSelf && zoom.Slider.activeSelf && Gui.Zoomimg.activeSelf);
		Assert.Equal(40, Camera.main.fieldOfView);
		var views = new List<float>();
		// Bar values 0.25, 0.5 and 0.75 give 30, 20 and 10. Setting 0 leaves 10 at first, and the
		// scope closes on the next step with the view back at 60.
		foreach (var value in new[] { 0.25f, 0.5f, 0.75f, 0 }) {
			bar.value = value;
			views.Add(Camera.main.fieldOfView);
		}
		Assert.Equal(new[] { 30f, 20f, 10f, 10f }, views);
		Engine.Step(0.1f);
		Assert.True(!Gui.Zoomimg.activeSelf && Gui.zoomBtn.activeSelf && !zoom.Slider.activeSelf);
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void Civilians_LoopWaitPlayTheirStatesAndDie()
	{
		Mission();
		Assert.Contains(Civilian(0).GetComponentInChildren<SkinnedMeshRenderer>().material, Civilian(0).mats);
		Assert.Equal(new[] { 3, 3, 4, 2, 6, 1 }, Enumerable.Range(0, 6).Select(i => State(Civilian(i))));
		// A frightened civilian keeps state 6 through 5.9 s and is in state 4 at speed 2.5 by 6.1
		// s.
		Civilian(5).IsFrightened();
		Engine.Step(0.1f, 59);
		Assert.Equal(6, State(Civilian(5)));
		Engine.Step(0.1f, 2);
		Assert.True(State(Civilian(5)) == 4 && Civilian(5).speed == 2.5f);

		var pointB = GameObject.Find("PointB").transform.position;
		// Seventy steps later, civilian 1 stands in state 0 beyond z 9. It stays put for 20 steps,
		// and 15 steps after that it is in state 3 and has moved toward lower x.
		Engine.Step(0.1f, 70);
		Assert.True(Civilian(1).transform.position.z > 9 && State(Civilian(1)) == 0);
		Assert.True(Civilian(0).transform.position.x < -31);
		var waiting = Civilian(1).transform.position;
		Engine.Step(0.1f, 20);
		Assert.Equal(waiting, Civilian(1).transform.position);
		Engine.Step(0.1f, 15);
		Assert.True(State(Civilian(1)) == 3 && Civilian(1).transform.position.x < waiting.x);

		// Forty steps on, civilian 2 lies dead at PointD's x, with precision 0 allowing for
		// rounding to whole units.
		Engine.Step(0.1f, 40);
		var doomed = Civilian(2);
		Assert.True(State(doomed) == 5 && doomed.blood.activeSelf && !doomed.isRunning);
		Assert.Equal(GameObject.Find("PointD").transform.position.x, doomed.transform.position.x, 0);

		int ads = Ads;
		// Shooting civilian 3 fails the mission after a delay: there is no failed panel at 24
		// steps, and the panel shows by 26 with time stopped.
		Civilian(3).BulletHit();
		Engine.Step(0.1f, 24);
		Assert.False(Ui.failedpanel.activeSelf);
		Engine.Step(0.1f, 2);
		Assert.True(Ui.failedpanel.activeSelf && !Ui.gamepanel.activeSelf && Time.timeScale == 0 && State(Civilian(3)) == 5);
		Assert.Equal(ads + 1, Ads);
	}

	[Fact]
	public void TargetKill_BloodThenPoolThenMissionComplete()
	{
		Mission();
		Arrive();
		var target = BloodActive.Instance;
		// The blood pool appears between 2.4 s and 2.6 s after the head shot, at the head's
		// position. The level is saved between 4.4 s and 4.6 s, and 250 steps later the pool's
		// scale is between 0.15 and 0.151.
		Shoot(target.Head);
		Assert.True(target.bloodProj.activeSelf);
		Engine.Step(0.1f, 24);
		Assert.Null(GameObject.Find("BloodPool(Clone)"));
		Engine.Step(0.1f, 2);
		var pool = GameObject.Find("BloodPool(Clone)").transform;
		Assert.Equal(target.Head.transform.position, pool.position);
		Engine.Step(0.1f, 18);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
		Engine.Step(0.1f, 2);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Engine.Step(0.1f, 250);
		Assert.InRange(pool.localScale.x, 0.15f, 0.151f);

		// With level 2 saved, replaying mission 2 and shooting its target raises the save to 3
		// within the same 46 steps.
		PlayerPrefs.SetInt("level", 2);
		Replay(2);
		Shoot(BloodActive.Instance.Head);
		Engine.Step(0.1f, 46);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void TrainCrash_SetsTheCameraSilencesExplodesAndEnds()
	{
		Mission();
		var sounds = UnityEngine.Object.FindObjectOfType<soundmanager1>();
		var player = EndCheck.Instance.player;
		// The player is turned on by hand so the test can see the crash turn it off.
		player.SetActive(true);
		var cam = Camera.main.transform;
		int ads = Ads;
		Train.velocity = new Vector3(0, 0, 10);
		// The train never stops, so it runs past the end station at z 100. The loop steps until
		// the explosion sound starts, with a cap of 200 steps.
		for (int i = 0; i < 200 && !sounds.explosionsound.activeSelf; i++) Engine.Step(0.1f);
		var explosion = GameObject.Find("Explosion(Clone)").transform.position;
		Assert.True(explosion.z > 130 && explosion.z < 132);
		// The camera is set at an offset of (-5, 7, -5) from the explosion, detached from any
		// parent, and faces it.
		Assert.Equal(explosion + new Vector3(-5, 7, -5), cam.position);
		Assert.Equal((explosion - cam.position).normalized, cam.forward);
		Assert.True(cam.parent == null && !player.activeSelf && !sounds.trainsound1.activeSelf && !sounds.trainsound2.activeSelf);
		// The game-over panel and stopped time come between 3.9 s and 4.1 s after the explosion.
		Engine.Step(0.1f, 39);
		Assert.Equal(1, Time.timeScale);
		Engine.Step(0.1f, 2);
		Assert.True(Time.timeScale == 0 && GameObject.Find("GameOverPanel"));
		Assert.Equal(ads + 1, Ads);
	}

	[Fact]
	public void InGameMenu_PauseResumeAndLoads()
	{
		Mission();
		var sounds = UnityEngine.Object.FindObjectOfType<soundmanager1>();
		int ads = Ads;
		// Pausing during the ride silences both train sounds, stops time and counts one
		// interstitial.
		Ui.pause();
		Assert.True(!sounds.trainsound1.activeSelf && !sounds.trainsound2.activeSelf && !Ui.gamepanel.activeSelf && Ui.pausepanel.activeSelf);
		Assert.True(Time.timeScale == 0 && Ads == ads + 1);
		Ui.resume();
		Assert.True(sounds.trainsound1.activeSelf && sounds.trainsound2.activeSelf && Ui.gamepanel.activeSelf && !Ui.pausepanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Arrive();
		// After arriving, a resume returns to the gun canvas rather than the ride's game panel.
		Ui.pause();
		Ui.resume();
		Assert.True(EndCheck.Instance.gunCanvas.activeSelf && !Ui.gamepanel.activeSelf);

		Ui.pause();
		Ui.restart();
		Engine.Step(0.1f);
		Assert.True(Scene == "mission1" && Time.timeScale == 1 && EndCheck.Instance.start.activeSelf == false && !EndCheck.Instance.player.activeSelf);
		Ui.pause();
		// From mission 0, next loads mission2 and sets currlevel to 1, because scene names count
		// from 1.
		Ui.next();
		Engine.Step(0.1f);
		Assert.True(Scene == "mission2" && LevelManager.currlevel == 1 && Time.timeScale == 1);
		Ui.pause();
		Ui.mainmenu();
		Engine.Step(0.1f);
		Assert.True(Scene == "menu" && Time.timeScale == 1);
	}

	[Fact]
	public void Cameras_ViewButtonCyclesFollowCameraSettlesWatcherFacesThePlayer()
	{
		Mission();
		var view = UnityEngine.Object.FindObjectOfType<ChangeView>();
		var seen = new List<Vector3>();
		// Starting from pos 0, changeView moves the camera through pos 1, 2 and back to 0.
		for (int i = 0; i < 3; i++) {
			view.changeView();
			seen.Add(view.cam.transform.localPosition);
		}
		Assert.Equal(new[] { 1, 2, 0 }.Select(i => view.pos[i].transform.localPosition), seen);

		var follow = UnityEngine.Object.FindObjectOfType<camFollow>().transform;
		var train = Train.transform.position;
		// After half a second the follow camera sits 2 up and 6 behind the train and faces the
		// train's position.
		Engine.Step(0.5f);
		Assert.Equal(train + new Vector3(0, 2, -6), follow.position);
		Assert.Equal((train - follow.position).normalized, follow.forward);
		// A negative scroll pulls the follow camera more than 20 units behind the train in one
		// step.
		Input.axes["Mouse ScrollWheel"] = -1;
		Engine.Step(0.1f);
		Assert.True(follow.position.z < train.z - 20);

		Arrive();
		Engine.Step(0.1f);
		Assert.Equal(new Vector3(0, 0, -1), GameObject.Find("Watcher").transform.forward);
	}

	[Fact]
	public void PathFollower_TakesItsPointsInTurnAndTurnsAlongItsMotion()
	{
		Mission();
		var path = UnityEngine.Object.FindObjectOfType<navMeshMove>();
		var agent = path.GetComponent<NavMeshAgent>();
		// The agent does not turn the follower, so its facing comes from the follower itself.
		Assert.False(agent.updateRotation);
		// The follower keeps points[0] as its target through 40 steps and has moved on to
		// points[1] by 45, which also sets the agent's destination. Five steps later it faces
		// toward positive x.
		Engine.Step(0.1f, 40);
		Assert.Same(path.points[0], path.currentTarget);
		Engine.Step(0.1f, 5);
		Assert.Same(path.points[1], path.currentTarget);
		Assert.Equal(path.points[1].transform.position, agent.destination);
		Engine.Step(0.1f, 5);
		Assert.True(path.transform.forward.x > 0.3f);
	}
}
