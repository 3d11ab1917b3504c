// The start: plays the Unity player's part. It loads scene 0 and plays one short session as a player
// would, one line a step with what the game shows (standard output); the game's own log goes to standard
// error.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
// No frame is running yet, so the host loads scene 0 at once, and its objects exist and are awake
// before the first line is printed.
Application.LoadLevel(0);
Say("splash shown");
Scenes.Run(2.1f);
Say("loading screen " + Shown("LoadingScreen"));
Scenes.Run(4);
Say("loading screen " + Shown("LoadingScreen"));
// Taps are played by calling the button handlers directly on the found objects; each Find needs
// the named object active, or the call fails on null.
GameObject.Find("MainMenu").GetComponent<MainMenuScript>().Play();
Say("Play tapped");
GameObject.Find("EnvironmentSelection").GetComponent<EnvironmentSelection>().ForestButton();
Say("Forest tapped, EnvSelection " + StaticVariables.EnvSelection);
GameObject.Find("ModeSelection").GetComponent<ModeSelection>().TimeModeButton();
Scenes.Run(0.1f);
Say("Time mode tapped, UnlockedLevels " + PlayerPrefs.GetInt("UnlockedLevels"));
GameObject.Find("LevelSelection").GetComponent<LevelSelection>().LevelOne();
Say("Level 1 tapped, loading " + Shown("loadingIMG"));
Scenes.Run(4.1f);
Say("level " + StaticVariables.levelId + ", time " + StaticVariables.targetTime + " s");
Scenes.Run(4);
Say("instruction: " + GameObject.Find("instruction_text").GetComponent<Text>().text);

GameManagerTimeMode game = GameObject.Find("GameManager").GetComponent<GameManagerTimeMode>();
GameObject car = GameObject.FindGameObjectWithTag("Player");
// Each pass pushes the car 30 * 0.1 = 3 units along z, times Time.timeScale so that with a scale
// of 0 it stays still, then runs one 0.1 s frame; the loop ends at the first shown end screen or
// after 2999 frames.
for (int frame = 1; frame < 3000 && !game.SuccessScreen.activeSelf && !game.FailScreen.activeSelf; frame++)
{
	car.transform.Translate(0, 0, 30 * 0.1f * Time.timeScale);
	Host.Frame(0.1f);
	// Every 100 frames (10 s of frame time at a scale of 1), the HUD texts are read.
	if (frame % 100 == 0)
		Say("driving: " + Read("distanceText") + ", score " + Read("ScoreText") + ", close passes " + Read("CloserViewText") + ", time " + Read("TimeText"));
}
Say("success screen " + (game.SuccessScreen.activeSelf ? "shown" : "hidden") + ", fail screen " + (game.FailScreen.activeSelf ? "shown" : "hidden")
	+ ": " + Read("distancetextComplete") + ", score " + Read("ScoreTextComplete"));
Say("UnlockedLevels " + PlayerPrefs.GetInt("UnlockedLevels") + ", Coins " + PlayerPrefs.GetFloat("Coins"));

static void Say(string line) => Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] " + line);
// Find returns only active objects, so "hidden" also covers an object that exists but is inactive.
static string Shown(string name) => GameObject.Find(name) == null ? "hidden" : "shown";
static string Read(string name) => GameObject.Find(name).GetComponent<Text>().text;
