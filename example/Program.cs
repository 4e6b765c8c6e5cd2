// The start: plays the engine's part for one round, as a player would, through the game's own handlers.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static void Main()
	{
		Scenes.Launch();
		var gui = GUIManager.Instance;
		Say("first launch: saved level " + PlayerPrefs.GetInt("level") + ", missions open " + gui.unlockedLevels);
		mainMenu.Instance.Play();
		Say("mission select: " + gui.Instructiontext.text);
		gui.rightArrowCLick();
		Say("mission 2: start button shown " + gui.StartBtn.activeSelf + ", unlock text shown " + gui.unlockText.activeSelf);
		gui.leftArrowCLick();
		gui.PlayGame();
		// Two steps, because the stub SceneManager applies LoadScene at the next step and
		// LoadSceneAsync one step after that, so two steps cover either kind of load.
		Engine.Step(0.1f, 2);
		Say("scene loaded: " + SceneManager.GetActiveScene().name);

		var train = GameObject.FindGameObjectWithTag("train").GetComponent<Rigidbody>();
		// The stub physics moves a rigidbody by velocity times deltaTime at each step. At time
		// scale 1 that is 10 × 0.1 = 1 unit per step, so the loop below takes about 100 steps from
		// z 0 to z 100.
		train.velocity = new Vector3(0, 0, 10);
		while (train.transform.position.z < 100) Engine.Step(0.1f);
		train.velocity = Vector3.zero;
		// One step at rest, so trigger and Update handlers run while the train stands inside the
		// end station's box.
		Engine.Step(0.1f);
		Say("train stopped at " + train.transform.position + ", player on foot " + EndCheck.Instance.player.activeSelf + ", targets " + gameplayUI.Instance.targets.text);

		Engine.Step(0.1f, 10);
		foreach (var zombie in LevelManager.Instance.zombies) {
			var aim = Camera.main.transform;
			aim.position = EndCheck.Instance.player.transform.position + Vector3.up;
			// Child 0's child 3 is the zombie's hit box that Scenes builds, so the camera's
			// forward ray passes through it.
			aim.LookAt(zombie.transform.GetChild(0).GetChild(3));
			GUIManager.Instance.onShoot();
			GUIManager.Instance.onShoot();
			Say(zombie.name + " shot twice: dead " + zombie.GetComponent<Enemies>().isDead);
		}
		// 25 steps of 0.1 s give 2.5 seconds, enough time for Invokes and coroutines to run.
		Engine.Step(0.1f, 25);
		Say("targets " + gameplayUI.Instance.targets.text + ", complete panel shown " + gameplayUI.Instance.companel.activeSelf + ", saved level " + PlayerPrefs.GetInt("level"));

		gameplayUI.Instance.mainmenu();
		// A load asked for by mainmenu takes effect only at this step.
		Engine.Step(0.1f);
		mainMenu.Instance.Play();
		GUIManager.Instance.rightArrowCLick();
		Say("back in " + SceneManager.GetActiveScene().name + ": missions open " + GUIManager.Instance.unlockedLevels + ", mission 2 start button shown " + GUIManager.Instance.StartBtn.activeSelf);
	}

	static void Say(string line) { Console.WriteLine("== " + line); }
}
