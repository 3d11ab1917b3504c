using UnityEngine;

using UnityEngine.UI;

public class MagnetBar : MonoBehaviour {

	public Image cooldown;
	public bool coolingDown;
	public float waitTime = 15.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnDisable()
	{
		cooldown.fillAmount = 1.0f;
	}

	// Update is called once per frame
	void Update () {

		if (coolingDown) {
			// Drains a full bar in waitTime seconds; with 15 s, that is about 0.067 per second.
			cooldown.fillAmount -= 1.0f /waitTime * Time.deltaTime;
		}

		if (cooldown.fillAmount == 0.0f) 
		{
			gameObject.SetActive(false);
		}
	}
}
