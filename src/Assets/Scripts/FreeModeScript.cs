/*
 * Runs a free-driving scene: on start it paints the environment object with the material set for
 * the environment chosen earlier, and it handles the pause, resume, restart and home buttons.
 * Pausing freezes game time and audio; resuming restores both.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModeScript : MonoBehaviour {
	public GameObject Env;
	public GameObject PauseScreen;
	Material[] mats;
	public Material[] EnvMaterials;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		// The environment renderer needs at least two material slots, because EnvironmentChange
		// writes slots 0 and 1.
		mats = Env.GetComponent<Renderer>().materials;
		EnvironmentChange ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void EnvironmentChange()
	{
		// EnvSelection 1, 2 or 3 maps to EnvMaterials 0, 1 or 2 and fills both slots with it. Any
		// other value leaves the materials as they are.
		if (StaticVariables.EnvSelection == 1) 
		{
			mats [0] = EnvMaterials [0];
			mats [1] = EnvMaterials [0];
		}
		else if(StaticVariables.EnvSelection == 2)
		{
			mats [0] = EnvMaterials [1];
			mats [1] = EnvMaterials [1];
		}
		else if(StaticVariables.EnvSelection == 3)
		{
			mats [0] = EnvMaterials [2];
			mats [1] = EnvMaterials [2];
		}
		// Renderer.materials returns a copy of the array, so the edited array must be assigned
		// back before the change shows.
		Env.GetComponent<Renderer> ().materials = mats;
	}

	public void PauseGame()
	{
		PauseScreen.SetActive(true);
		Time.timeScale = 0;
		AudioListener.pause = true;
	}
	public void ResumeGame()
	{
		PauseScreen.SetActive (false);
		Time.timeScale = 1;
		// Music stays paused on resume if the player had muted sound.
		AudioListener.pause = StaticVariables.audioMute;
	}
	public void RestartGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	public void Home()
	{
		Application.LoadLevel("MainMenu");
	}
}
