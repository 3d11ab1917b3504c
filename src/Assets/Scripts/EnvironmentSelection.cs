using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class EnvironmentSelection : MonoBehaviour {
	public GameObject Loading;

	AudioSource audio;
	// Use this for initialization
	void Start () {
		AudioListener.pause = false;
		audio = GetComponent<AudioSource>(); 
		// ignoreListenerPause keeps this music playing even when another scene has paused the
		// global listener.
		audio.ignoreListenerPause = true;
		if(StaticVariables.audioMute == true)
		{
			audio.mute = true;
			StaticVariables.audioMute = true;
		}
		else
		{
			audio.mute = false;
			StaticVariables.audioMute = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//Select Environment for mode and next scene load (level selection)
	public void MountainButton()
	{
		// The codes are 1 mountain, 2 desert and 3 forest. FreeModeScript and GameManager read
		// these same numbers.
		StaticVariables.EnvSelection = 1;
		NextSceneLoad ();
	}
	public void ForestButton()
	{
		StaticVariables.EnvSelection = 3;
		NextSceneLoad ();
	}
	public void DesertButton()
	{
		StaticVariables.EnvSelection = 2;
		NextSceneLoad ();
	}
	//Common next scene method 
	public void NextSceneLoad()
	{
		// This relies on build order: level selection must be the next scene in the build list.
		Application.LoadLevel (SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void BackBtn()
	{
		Application.LoadLevel (SceneManager.GetActiveScene ().buildIndex - 1);
	}
}
